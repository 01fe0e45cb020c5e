// Stand-in for the car controller asset on each vehicle: only its engine and control switches.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool runEngineAtAwake = true;
    public bool engineRunning;
    public bool canControl = true;

    public void KillOrStartEngine()
    {
        engineRunning = !engineRunning;
    }
}
