/*
 * Sets up and runs one level scene. Awake stores a static instance, reads the chosen level number
 * from PlayerPrefs and gets the main camera's RCCCarCamera, so it must run before Start. Start
 * turns off the engine and control of the active vehicles and collects the truck and parking spawn
 * point children. It then passes the level number to CheckLevel, which picks a vehicle, camera
 * target, spawn points and parking slot for Level to apply. The static LevelFailed and
 * LevelSuccess methods write the outcome to the GameOver PlayerPrefs key and load the GameOver
 * scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public GameObject[] vehicles;
    public Image parkingSign;
    public bool isParked;
    public GameObject pauseDialog;
    public GameObject[] parking;
    public Transform truckSpawnPoint;
    public Transform parkingSpawnPoint;
    public GameObject MiniMap;
    public bl_MiniMap minimapScript;
    public RCCCarCamera camOrbit;
    public GameObject TruckPrefab;
    public GameObject vehcileSpwnPoint;
    public GameObject vehiclesParent;
    public GameObject loading;
    public GameObject arrow;
    private int levelPrefs;
    private List<Transform> parkingSpawnPoints = new List<Transform>();
    private List<Transform> truckSpawnPoints = new List<Transform>();
    RCCCarControllerV2 carContoller;
    GameObject currentVehicle;
    /// <summary>
    /// Set in Awake so that static methods such as PlayParkingANimation can reach this scene's
    /// manager.
    /// </summary>
    public static GameManager instance;
    Camera cameraMain;
    // Use this for initialization
    void Awake()
    {
        instance = this;
        minimapScript = MiniMap.GetComponent<bl_MiniMap>();
        levelPrefs = PlayerPrefs.GetInt("Level");
        cameraMain = Camera.main;
        camOrbit = cameraMain.GetComponent<RCCCarCamera>();

    }
    void Start()
    {
        Initialization();
    }
    void Initialization()
    {
        // The arrow is the first child of vehicles[0], and Level later points it at the parking
        // slot. This line runs before the Length check, so vehicles must hold at least one entry.
        arrow = vehicles[0].transform.GetChild(0).gameObject;
        if (levelPrefs == 10)
        {
            // Level 10 hides the whole vehicles parent object.
            vehiclesParent.SetActive(false);
        }
        if (vehicles.Length > 0)
            for (int i = 0; i < vehicles.Length; i++)
                if (vehicles[i].activeSelf)
                {
                    // Each active vehicle starts with its engine off and no control, so only the
                    // vehicle that Level picks becomes drivable.
                    vehicles[i].GetComponent<RCCCarControllerV2>().runEngineAtAwake = false;
                    vehicles[i].GetComponent<RCCCarControllerV2>().engineRunning = false;
                    vehicles[i].GetComponent<RCCCarControllerV2>().canControl = false;
                }
        // Spawn points are the direct children in hierarchy order, and the indices passed to Level
        // refer to this order: index 2 is the third child.
        for (int i = 0; i < truckSpawnPoint.childCount; i++)
        {
            truckSpawnPoints.Add(truckSpawnPoint.GetChild(i));
        }
        for (int i = 0; i < parkingSpawnPoint.childCount; i++)
        {
            parkingSpawnPoints.Add(parkingSpawnPoint.GetChild(i));
        }

        CheckLevel(levelPrefs);
    }
    //  Pause Button
    public void Puase()
    {
        // A time scale of 0 freezes time-scaled updates while the pause dialog is open, and
        // ResumeButton sets it back to 1.
        Time.timeScale = 0;
        pauseDialog.SetActive(true);
        Ads.instance.ShowRewardedAd();
    }

    //  When Level Failed
    public static void LevelFailed()
    {
        PlayerPrefs.SetString("GameOver", "Failed");
        SceneManager.LoadScene("GameOver");
    }

    //  Buttons
    public void MainMenuButton()
    {
        // Time.timeScale carries over to the next scene, so it is reset here in case the game was
        // paused.
        Time.timeScale = 1;
        SceneManager.LoadScene("MainMenu");
        Ads.instance.ShowAdmobInterstitialAd();
    }

    public void ResatrtButton()
    {
        Time.timeScale = 1;
        loading.SetActive(true);
        SceneManager.LoadScene("Level");
        Ads.instance.ShowRewardedAd();
    }
    public void ResumeButton()
    {
        Time.timeScale = 1;
        pauseDialog.SetActive(false);
    }

    //  When Level Success
    public static void LevelSuccess()
    {
        // GameOver.Start reads this key to choose between the level complete and level failed
        // dialogs.
        PlayerPrefs.SetString("GameOver", "Success");
        SceneManager.LoadScene("GameOver");
    }

    public static void PlayParkingANimation()
    {
        instance.parkingSign.fillAmount = 0;
        instance.parkingSign.gameObject.SetActive(true);
        // After 0.1 s this adds 0.01 to the fill about every 0.01 s, so the sign is full after
        // roughly 100 calls. Image clamps fillAmount at 1, so later calls leave the sign full.
        instance.InvokeRepeating("ParkingAnimationWait", 0.1f, 0.01f);
    }

    private void ParkingAnimationWait()
    {
        parkingSign.fillAmount += .01f;
    }
    IEnumerator wait()
    {

        yield return new WaitForSeconds(4);
        SceneManager.LoadScene("Level");
        loading.SetActive(false);
        StopCoroutine("wait");
    }

    //  check level Set Stage
    void CheckLevel(int levelNum)
    {
        // Each case passes the vehicle index, camera target index, truck spawn index, parking
        // index and parking spawn index. For example, level 4 drives vehicles[2] with camera
        // target 2, puts the truck at spawn 3 and puts parking[0] at parking spawn 3. A number
        // outside 1 to 20 matches no case, so no vehicle gets control.
        switch (levelNum)
        {

            case 1:
                Level(0, 0, 0, 1, 0);
                break;
            case 2:
                Level(1, 1, 1, 0, 1);
                break;
            case 3:
                Level(0, 0, 2, 1, 2);
                break;
            case 4:
                Level(2, 2, 3, 0, 3);
                break;
            case 5:
                Level(0, 0, 4, 1, 2);
                break;
            case 6:
                Level(3, 3, 3, 0, 3);
                break;
            case 7:
                Level(0, 0, 4, 1, 2);
                break;
            case 8:
                Level(4, 4, 3, 0, 3);
                break;
            case 9:
                Level(0, 0, 4, 1, 2);
                break;
            case 10:
                Level(0, 0, 1, 1, 3);
                break;
            case 11:
                Level(1, 1, 4, 0, 1);
                break;
            case 12:
                Level(0, 0, 2, 1, 3);
                break;
            case 13:
                Level(2, 2, 4, 0, 1);
                break;
            case 14:
                Level(3, 3, 4, 0, 1);
                break;
            case 15:
                Level(4, 4, 4, 0, 1);
                break;
            case 16:
                Level(1, 1, 1, 0, 1);
                break;
            case 17:
                Level(0, 0, 2, 1, 2);
                break;
            case 18:
                Level(2, 2, 3, 0, 3);
                break;
            case 19:
                Level(0, 0, 4, 1, 2);
                break;
            case 20:
                Level(3, 3, 3, 0, 3);
                break;
        }

    }

    //  Pass Vehicle Index , Camera target index , truck spawn point index
    void Level(int vehicleIndex, int cameraTargetIndex, int truckSpawnPointIndex, int parkingIndex, int parkingSpawnPointIndex)
    {
        // From level 10 onward, a vehicle not named Truck starts at vehcileSpwnPoint instead of at
        // its place in the scene.
        if (levelPrefs >= 10)
        {
            if (vehicles[vehicleIndex].transform.name != "Truck")
            {
                vehicles[vehicleIndex].transform.position = vehcileSpwnPoint.transform.position;
                vehicles[vehicleIndex].transform.rotation = vehcileSpwnPoint.transform.rotation;
            }
        }
        vehicles[vehicleIndex].GetComponent<RCCCarControllerV2>().canControl = true;
        // Initialization set engineRunning to false before this call.
        vehicles[vehicleIndex].GetComponent<RCCCarControllerV2>().KillOrStartEngine();
        camOrbit.SwitchCameraTarget(cameraTargetIndex);
        // The arrow shows only when vehicles[0] has control, which the level table gives with
        // vehicleIndex 0.
        if (vehicles[0].GetComponent<RCCCarControllerV2>().canControl)
        {
            arrow.SetActive(true);
            arrow.GetComponent<SmoothLookAt>().target = parking[parkingIndex].transform;
        }

        //  Truck spawn point
        vehicles[0].transform.position = truckSpawnPoints[truckSpawnPointIndex].position;
        vehicles[0].transform.rotation = truckSpawnPoints[truckSpawnPointIndex].rotation;

        //  Parking
        parking[parkingIndex].SetActive(true);

        //  Parking spawn
        parking[parkingIndex].transform.position = parkingSpawnPoints[parkingSpawnPointIndex].position;
        parking[parkingIndex].transform.rotation = parkingSpawnPoints[parkingSpawnPointIndex].rotation;
        if (vehicleIndex != 0)
            TrailerPhattyUpDownController.PhattyDown();

        // The minimap item on this object marks the parking slot, while the minimap's m_Target is
        // the driven vehicle.
        gameObject.GetComponent<bl_MiniMapItem>().Target = parking[parkingIndex].transform;
        minimapScript.m_Target = vehicles[vehicleIndex];
    }
}
