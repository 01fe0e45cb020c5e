// The start: runs the walk-through of PROJECT.md with fresh PlayerPrefs and prints what each job did.
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

// Prefs start empty, so each GetInt below reads 0 until a script saves that key.
PlayerPrefs.DeleteAll();
SceneManager.LoadScene("MainMenu");
// LoadScene only records the name, and Scenes.Load builds that scene and runs Awake and Start. The
// cast relies on each scene returning its own main script.
LevelManager menu = (LevelManager)Scenes.Load();
// On a first run only level 1 is unlocked, so Go prints false here even though Level is already
// saved as 2.
menu.SelectLevel(2);
Console.WriteLine("select 2: Go interactable " + menu.GoBtn.interactable + ", Level " + PlayerPrefs.GetInt("Level"));
menu.SelectLevel(1);
Console.WriteLine("select 1: Go interactable " + menu.GoBtn.interactable + ", Level " + PlayerPrefs.GetInt("Level"));
menu.GO();

GameManager level = (GameManager)Scenes.Load();
PrintSetUp(level);
level.Puase();
Console.WriteLine("pause: time scale " + Time.timeScale + ", pause dialog " + level.pauseDialog.activeSelf);
level.ResumeButton();
Console.WriteLine("resume: time scale " + Time.timeScale + ", pause dialog " + level.pauseDialog.activeSelf);
// The sign fills over time rather than within the call, so the thread waits before fillAmount is
// read.
GameManager.PlayParkingANimation();
Thread.Sleep(1500);
Console.WriteLine("parked: sign shown " + level.parkingSign.gameObject.activeSelf + ", fill " + level.parkingSign.fillAmount);
GameManager.LevelSuccess();

GameOver gameOver = (GameOver)Scenes.Load();
Console.WriteLine("complete dialog " + gameOver.levelCompleteDialog.activeSelf + ", UnlockedLevel " + PlayerPrefs.GetInt("UnlockedLevel"));
// NextButton raises the saved Level by one, so the scene built next is level 2, where vehicles[1]
// is the driven car.
gameOver.NextButton();

level = (GameManager)Scenes.Load();
PrintSetUp(level);
// An untagged hit leaves the active scene at Level. Only a Ground hit ends the level.
level.vehicles[1].SendMessage("OnCollisionEnter", Scenes.Hit("Untagged"));
Console.WriteLine("untagged collision: scene " + SceneManager.GetActiveScene().name);
level.vehicles[1].SendMessage("OnCollisionEnter", Scenes.Hit("Ground"));

gameOver = (GameOver)Scenes.Load();
Console.WriteLine("failed dialog " + gameOver.levelFailedDialog.activeSelf);
// Both buttons only record a scene name. The menu loaded last is the one Scenes.Load builds next.
gameOver.RestartButton();
gameOver.MenuBUtton();

menu = (LevelManager)Scenes.Load();
// Child 0 of each button is its Lock, so this counts the buttons shown unlocked.
Console.WriteLine("unlocked buttons: " + menu.LevelButtons.Count(b => !b.GetChild(0).gameObject.activeSelf));

static void PrintSetUp(GameManager level)
{
    // The driven vehicle is the one whose controller still allows control, because the level
    // switches control off on the others.
    GameObject driven = Array.Find(level.vehicles, v => v.GetComponent<RCCCarControllerV2>().canControl);
    Console.WriteLine("level " + PlayerPrefs.GetInt("Level") + ": driving " + driven.name + ", engine running " + driven.GetComponent<RCCCarControllerV2>().engineRunning
        + ", camera follows " + Camera.main.GetComponent<RCCCarCamera>().target.name);
    Console.WriteLine("truck at " + level.vehicles[0].transform.position + ", parking shown " + string.Join(", ", level.parking.Where(p => p.activeSelf).Select(p => p.name))
        + ", at " + level.parking.First(p => p.activeSelf).transform.position);
    // The ramp is lowered only on level 2.
    Console.WriteLine("minimap follows " + level.minimapScript.m_Target.name + ", marker on " + level.GetComponent<bl_MiniMapItem>().Target.name
        + ", arrow shown " + level.arrow.activeSelf + ", ramp down " + Scenes.Find("PhattyDown").activeSelf);
}
