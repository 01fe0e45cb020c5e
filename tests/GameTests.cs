/*
 * Drives the menu, level and game-over scripts through the same scene builder the example uses.
 * Each test names a scene, lets Scenes.Load build it and run Awake and Start, then presses buttons
 * and reads prefs, objects and the active scene name. Saved prefs carry state between scenes:
 * Level and UnlockedLevel decide what a scene sets up, and GameOver records how the level ended.
 * The constructor resets prefs and time scale, so no test sees another's progress.
 */
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One class: PlayerPrefs and Time are static, so these run one at a time.
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this reset runs before every test.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        // Several tests leave time scale at 0, by pausing or by setting it outright.
        Time.timeScale = 1;
    }

    static T Open<T>(string scene) where T : MonoBehaviour
    {
        SceneManager.LoadScene(scene);
        return (T)Scenes.Load();
    }

    static GameManager Level(int level)
    {
        // The level reads Level while it is built, so it must be saved before Open.
        PlayerPrefs.SetInt("Level", level);
        return Open<GameManager>("Level");
    }

    static string Scene()
    {
        return SceneManager.GetActiveScene().name;
    }

    static RCCCarControllerV2 Controller(GameObject vehicle)
    {
        return vehicle.GetComponent<RCCCarControllerV2>();
    }

    [Fact]
    public void LevelSelectUnlocksLevelOneOnFirstRun()
    {
        LevelManager menu = Open<LevelManager>("MainMenu");
        // With no saved UnlockedLevel, the menu's set-up saves 1.
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.False(menu.LevelButtons[0].GetChild(0).gameObject.activeSelf);
        Assert.True(menu.LevelButtons[1].GetChild(0).gameObject.activeSelf);
        Assert.All(menu.LevelButtons, b => Assert.False(b.GetChild(1).gameObject.activeSelf));
    }

    [Fact]
    public void SelectLevelMovesTheHighlightAndEnablesGoOnlyWhenUnlocked()
    {
        LevelManager menu = Open<LevelManager>("MainMenu");
        // Level 2 is locked, so Go stays disabled, yet the choice is still saved.
        menu.SelectLevel(2);
        Assert.False(menu.GoBtn.interactable);
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        menu.SelectLevel(1);
        Assert.True(menu.GoBtn.interactable);
        Assert.False(menu.LevelButtons[1].GetChild(1).gameObject.activeSelf);
        Assert.True(menu.LevelButtons[0].GetChild(1).gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        // Back is called on the same menu object without rebuilding it.
        menu.GO();
        Assert.True(menu.Loading.activeSelf);
        Assert.Equal("Level", Scene());
        menu.Back();
        Assert.Equal("MainMenu", Scene());
    }

    [Fact]
    public void LevelOneDrivesTheTruckToParkingOne()
    {
        GameManager level = Level(1);
        Assert.True(Controller(level.vehicles[0]).canControl && Controller(level.vehicles[0]).engineRunning);
        // The engine is expected to run even though runEngineAtAwake is off.
        Assert.False(Controller(level.vehicles[0]).runEngineAtAwake);
        Assert.False(Controller(level.vehicles[1]).canControl);
        Assert.Same(level.vehicles[0].transform, Camera.main.GetComponent<RCCCarCamera>().target);
        // Level n puts the truck on truck point n - 1: level 1 uses child 0, level 2 child 1 and
        // level 11 child 4.
        Assert.Equal(level.truckSpawnPoint.GetChild(0).position, level.vehicles[0].transform.position);
        // Level 1 shows parking 1 on parking point 0. Level 2 shows parking 0 on point 1.
        Assert.True(level.parking[1].activeSelf);
        Assert.False(level.parking[0].activeSelf);
        Assert.Equal(level.parkingSpawnPoint.GetChild(0).position, level.parking[1].transform.position);
        Assert.Same(level.vehicles[0], level.minimapScript.m_Target);
        Assert.Same(level.parking[1].transform, level.GetComponent<bl_MiniMapItem>().Target);
        Assert.True(level.arrow.activeSelf);
        Assert.Same(level.parking[1].transform, level.arrow.GetComponent<SmoothLookAt>().target);
        Assert.False(Scenes.Find("PhattyDown").activeSelf);
    }

    [Fact]
    public void LevelTwoDrivesACarAndLowersTheRamp()
    {
        GameManager level = Level(2);
        Assert.True(Controller(level.vehicles[1]).canControl);
        Assert.False(Controller(level.vehicles[0]).canControl);
        Assert.Same(level.vehicles[1].transform, Camera.main.GetComponent<RCCCarCamera>().target);
        Assert.Equal(level.truckSpawnPoint.GetChild(1).position, level.vehicles[0].transform.position);
        Assert.Equal(level.parkingSpawnPoint.GetChild(1).position, level.parking[0].transform.position);
        Assert.True(level.parking[0].activeSelf);
        Assert.False(level.arrow.activeSelf);
        Assert.True(Scenes.Find("PhattyDown").activeSelf);
        Assert.False(Scenes.Find("PhattyUp").activeSelf);
    }

    [Fact]
    public void LevelTenHidesTheCarsAndLevelElevenStartsTheCarAtItsSpawnPoint()
    {
        // Level 10 hides the whole car group. Level 11 instead moves car 1 to the car spawn point.
        Assert.False(Level(10).vehiclesParent.activeSelf);
        GameManager level = Level(11);
        Assert.Equal(level.truckSpawnPoint.GetChild(4).position, level.vehicles[0].transform.position);
        Assert.Equal(level.vehcileSpwnPoint.transform.position, level.vehicles[1].transform.position);
    }

    [Fact]
    public void UnsavedLevelSetsNoStage()
    {
        // With no Level saved, GetInt gives 0, and that sets up no vehicle and no parking.
        GameManager level = Open<GameManager>("Level");
        Assert.All(level.vehicles, v => Assert.False(Controller(v).canControl));
        Assert.False(level.parking[0].activeSelf || level.parking[1].activeSelf);
    }

    [Fact]
    public void PauseStopsTimeUntilResumedOrLeft()
    {
        GameManager level = Level(1);
        level.Puase();
        Assert.Equal(0, Time.timeScale);
        Assert.True(level.pauseDialog.activeSelf);
        level.ResumeButton();
        Assert.Equal(1, Time.timeScale);
        Assert.False(level.pauseDialog.activeSelf);
        level.Puase();
        // Leaving from the pause dialog, whether to the menu or by restarting, must put time scale
        // back to 1.
        level.MainMenuButton();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("MainMenu", Scene());
        level.Puase();
        level.ResatrtButton();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Level", Scene());
    }

    [Fact]
    public void OnlyAGroundCollisionFailsTheLevel()
    {
        GameManager level = Level(1);
        // Only the tag matters, and an untagged hit leaves the scene unchanged.
        level.vehicles[0].SendMessage("OnCollisionEnter", Scenes.Hit("Untagged"));
        Assert.Equal("Level", Scene());
        level.vehicles[0].SendMessage("OnCollisionEnter", Scenes.Hit("Ground"));
        Assert.Equal("Failed", PlayerPrefs.GetString("GameOver"));
        Assert.Equal("GameOver", Scene());
    }

    [Fact]
    public void ParkingFillsTheSignThenSucceeds()
    {
        GameManager level = Level(1);
        GameManager.PlayParkingANimation();
        Assert.True(level.parkingSign.gameObject.activeSelf);
        // Polls every 100 ms, at most 30 times (about 3 s), and stops once the sign is full. Since
        // fillAmount is clamped to 1, the exact comparison below can hold.
        for (int i = 0; i < 30 && level.parkingSign.fillAmount < 1; i++)
            Thread.Sleep(100);
        Assert.Equal(1, level.parkingSign.fillAmount);
        GameManager.LevelSuccess();
        Assert.Equal("Success", PlayerPrefs.GetString("GameOver"));
        Assert.Equal("GameOver", Scene());
    }

    [Fact]
    public void SuccessUnlocksTheNextLevelOnlyFromTheHighest()
    {
        PlayerPrefs.SetString("GameOver", "Success");
        PlayerPrefs.SetInt("Level", 3);
        // Level 3 equals the highest unlocked level, so success raises UnlockedLevel to 4.
        PlayerPrefs.SetInt("UnlockedLevel", 3);
        GameOver gameOver = Open<GameOver>("GameOver");
        Assert.True(gameOver.levelCompleteDialog.activeSelf);
        Assert.False(gameOver.levelFailedDialog.activeSelf);
        Assert.Equal(4, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.True(Scenes.Find("Next").activeSelf);
        // Replaying level 2 leaves UnlockedLevel at 4, because prefs persist across Open calls.
        PlayerPrefs.SetInt("Level", 2);
        Open<GameOver>("GameOver");
        Assert.Equal(4, PlayerPrefs.GetInt("UnlockedLevel"));
        // Level 20 matches the last of the 20 menu buttons, so Next is hidden.
        PlayerPrefs.SetInt("Level", 20);
        Open<GameOver>("GameOver");
        Assert.False(Scenes.Find("Next").activeSelf);
    }

    [Fact]
    public void FailedShowsTheFailedDialogAndNoResultNeither()
    {
        PlayerPrefs.SetString("GameOver", "Failed");
        GameOver gameOver = Open<GameOver>("GameOver");
        Assert.True(gameOver.levelFailedDialog.activeSelf);
        Assert.False(gameOver.levelCompleteDialog.activeSelf);
        // With prefs cleared, GetString gives "" and neither dialog is shown.
        PlayerPrefs.DeleteAll();
        gameOver = Open<GameOver>("GameOver");
        Assert.False(gameOver.levelFailedDialog.activeSelf || gameOver.levelCompleteDialog.activeSelf);
    }

    [Fact]
    public void GameOverButtonsShowLoadingAndLoadTheirScene()
    {
        PlayerPrefs.SetInt("Level", 4);
        GameOver gameOver = Open<GameOver>("GameOver");
        gameOver.MenuBUtton();
        Assert.True(gameOver.loading.activeSelf);
        Assert.Equal("MainMenu", Scene());
        // A fresh game-over scene is built for each button, because the earlier loading object
        // stays shown.
        gameOver = Open<GameOver>("GameOver");
        gameOver.RestartButton();
        Assert.True(gameOver.loading.activeSelf);
        Assert.Equal("Level", Scene());
        // Restart keeps the saved level at 4.
        Assert.Equal(4, PlayerPrefs.GetInt("Level"));
        gameOver = Open<GameOver>("GameOver");
        Time.timeScale = 0;
        gameOver.NextButton();
        Assert.True(gameOver.loading.activeSelf);
        // Next raises Level from 4 to 5 and restores time scale from 0 to 1.
        Assert.Equal(5, PlayerPrefs.GetInt("Level"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Level", Scene());
    }
}
