// Plays the engine's part: builds the objects of the scene last loaded, wires their fields as the
// editor would, then calls Awake and Start on them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Scenes
{
    /// <summary>
    /// Holds the objects of the last built scene. Each Load replaces the list, so Find never sees
    /// an earlier scene.
    /// </summary>
    static List<GameObject> objects;

    public static MonoBehaviour Load()
    {
        objects = new List<GameObject>();
        // Any name other than MainMenu and Level builds the game-over scene.
        MonoBehaviour main = SceneManager.GetActiveScene().name switch
        {
            "MainMenu" => MainMenu(),
            "Level" => Level(),
            _ => GameOver(),
        };
        // Every Awake runs before any Start, in creation order. Start code can therefore use what
        // any Awake set, such as the trailer's static instance, even though the trailer is made
        // last.
        objects.ForEach(o => o.SendMessage("Awake"));
        objects.ForEach(o => o.SendMessage("Start"));
        return main;
    }

    public static GameObject Find(string name)
    {
        // Gives the first object with that name, or null if there is none. For a name repeated
        // across buttons, such as Lock, only the first match is reachable.
        return objects.Find(o => o.name == name);
    }

    //  A collision with a collider of that tag
    public static Collision Hit(string tag)
    {
        // Made without Make, so the collider's object gets no Awake or Start and Find cannot reach
        // it.
        GameObject other = new GameObject(tag);
        other.tag = tag;
        return new Collision { collider = other.AddComponent<Collider>() };
    }

    /// <summary>
    /// Objects that are not made active stay hidden until a script shows them.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        GameObject made = new GameObject(name);
        made.transform.SetParent(parent);
        made.SetActive(active);
        objects.Add(made);
        return made;
    }

    //  Points at distinct positions, one a child
    static Transform Points(string name, int count)
    {
        Transform points = Make(name).transform;
        for (int i = 0; i < count; i++)
            Make(name + " " + i, points).transform.position = new Vector3(i, 0, count);
        return points;
    }

    public static LevelManager MainMenu()
    {
        LevelManager manager = Make("LevelManager").AddComponent<LevelManager>();
        manager.gameObject.AddComponent<AudioSource>();
        manager.click = new AudioClip { name = "click" };
        manager.GoBtn = Make("Go").AddComponent<Button>();
        manager.Loading = Make("Loading", null, false);
        // Lock is made before Highlight, so Lock is child 0 and Highlight child 1. The menu checks
        // read both by these indices.
        manager.LevelButtons = new Transform[20];
        for (int i = 0; i < 20; i++)
        {
            manager.LevelButtons[i] = Make("Level " + (i + 1)).transform;
            Make("Lock", manager.LevelButtons[i]);
            Make("Highlight", manager.LevelButtons[i]);
        }
        return manager;
    }

    public static GameManager Level()
    {
        GameManager manager = Make("GameManager").AddComponent<GameManager>();
        manager.gameObject.AddComponent<bl_MiniMapItem>();
        manager.MiniMap = Make("MiniMap");
        manager.MiniMap.AddComponent<bl_MiniMap>();
        GameObject camera = Make("Camera");
        camera.AddComponent<Camera>();
        manager.vehiclesParent = Make("Vehicles");
        manager.vehicles = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // The truck has no parent, while cars 1 to 4 sit under Vehicles. Hiding vehiclesParent
            // therefore leaves the truck shown.
            manager.vehicles[i] = Make(i == 0 ? "Truck" : "Car " + i, i == 0 ? null : manager.vehiclesParent.transform);
            manager.vehicles[i].AddComponent<RCCCarControllerV2>();
            manager.vehicles[i].AddComponent<DropOnGround>();
        }
        // The guide arrow rides on the truck and starts hidden.
        Make("Arrow", manager.vehicles[0].transform, false).AddComponent<SmoothLookAt>();
        // Targets keep the order of vehicles, so camera target i is vehicles[i].
        camera.AddComponent<RCCCarCamera>().targets = manager.vehicles.Select(v => v.transform).ToArray();
        // There are five truck points and four parking points. The level picks among them by the
        // saved level number.
        manager.truckSpawnPoint = Points("TruckSpawnPoint", 5);
        manager.parkingSpawnPoint = Points("ParkingSpawnPoint", 4);
        manager.vehcileSpwnPoint = Make("VehicleSpawnPoint");
        // This point's z of 3 sets it apart from every point made by Points.
        manager.vehcileSpwnPoint.transform.position = new Vector3(0, 0, 3);
        manager.parking = new[] { Make("Parking 0", null, false), Make("Parking 1", null, false) };
        manager.parkingSign = Make("ParkingSign", null, false).AddComponent<Image>();
        manager.pauseDialog = Make("PauseDialog", null, false);
        manager.loading = Make("Loading", null, false);
        TrailerPhattyUpDownController trailer = Make("Trailer").AddComponent<TrailerPhattyUpDownController>();
        trailer.phattyUp = Make("PhattyUp", trailer.transform);
        // The raised ramp is shown first and the lowered one is hidden.
        trailer.phattyDown = Make("PhattyDown", trailer.transform, false);
        return manager;
    }

    public static GameOver GameOver()
    {
        GameOver gameOver = Make("GameOver").AddComponent<GameOver>();
        gameOver.gameObject.AddComponent<AudioSource>();
        gameOver.levelComplete = new AudioClip { name = "level complete" };
        gameOver.levelFailed = new AudioClip { name = "level failed" };
        gameOver.click = new AudioClip { name = "click" };
        gameOver.levelCompleteDialog = Make("LevelCompleteDialog", null, false);
        // Next sits under Buttons inside the complete dialog and is reached only by name through
        // Find.
        Make("Next", Make("Buttons", gameOver.levelCompleteDialog.transform).transform);
        gameOver.levelFailedDialog = Make("LevelFailedDialog", null, false);
        gameOver.loading = Make("Loading", null, false);
        return gameOver;
    }
}
