// Stand-in for the car camera asset on the main camera: it follows one of the targets the scene gives it.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour
{
    public Transform[] targets;
    public Transform target;

    public void SwitchCameraTarget(int index)
    {
        target = targets[index];
    }
}
