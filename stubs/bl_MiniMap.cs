// Stand-in for the minimap asset: what the minimap follows and what its marker points at.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;
}

public class bl_MiniMapItem : MonoBehaviour
{
    public Transform Target;
}
