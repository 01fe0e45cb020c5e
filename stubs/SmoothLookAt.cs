// Stand-in for the look-at asset on the truck's guide arrow: the transform it aims at.
using UnityEngine;

public class SmoothLookAt : MonoBehaviour
{
    public Transform target;
}
