using UnityEngine;

public class TrailerPhattyUpDownController : MonoBehaviour
{
    //  Raised and lowered ramp, one shown at a time
    public GameObject phattyUp;
    public GameObject phattyDown;
    static TrailerPhattyUpDownController instance;

    void Awake()
    {
        instance = this;
    }

    //  Lower the trailer ramp
    public static void PhattyDown()
    {
        instance.phattyUp.SetActive(false);
        instance.phattyDown.SetActive(true);
    }
}
