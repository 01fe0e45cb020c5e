/*
 * Runs the level select screen, where each level button has a lock image at child 0 and a
 * selection highlight at child 1. Start removes the locks from the first UnlockedLevel buttons.
 * SelectLevel highlights one button, stores its number in Level and makes GO interactable only if
 * that level is unlocked. GO then loads the Level scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
    //  Level Buttons
    public Transform[] LevelButtons;
    public Button GoBtn;
    public GameObject Loading;
    private GameObject GreenImage;
    private int unlockedlevels;
    public AudioClip click;
    // Use this for initialization
    void Start()
    {
        // A missing key reads as 0, so the first run starts with level 1 unlocked.
        if (PlayerPrefs.GetInt("UnlockedLevel") == 0)
        {
            PlayerPrefs.SetInt("UnlockedLevel", 1);
        }
        unlockedlevels = PlayerPrefs.GetInt("UnlockedLevel");
        for (int i = 0; i < LevelButtons.Length; i++)
        {
            LevelButtons[i].GetChild(0).gameObject.SetActive(true);
            LevelButtons[i].GetChild(1).gameObject.SetActive(false);
        }
        // Min keeps the loop inside the array when more levels are unlocked than there are
        // buttons.
        for (int i = 0; i < Mathf.Min(unlockedlevels, LevelButtons.Length); i++)
        {
            LevelButtons[i].GetChild(0).gameObject.SetActive(false);
        }
    }

    public void SelectLevel(int index)
    {
        playClickSound();
        if (GreenImage != null)
        {
            GreenImage.SetActive(false);
        }
        // index is 1-based, so level n uses LevelButtons[n-1]. A locked level is still stored in
        // Level, but GO stays disabled.
        if (LevelButtons[index - 1].GetChild(0).gameObject.activeInHierarchy)
        {
            GoBtn.interactable = false;
        }
        else
        {
            GoBtn.interactable = true;
        }
        LevelButtons[index - 1].GetChild(1).gameObject.SetActive(true);
        GreenImage = LevelButtons[index - 1].GetChild(1).gameObject;
        PlayerPrefs.SetInt("Level", index);

    }

    public void GO()
    {
        playClickSound();
        Loading.SetActive(true);
        SceneManager.LoadScene("Level");

    }
    public void Back()
    {
        playClickSound();
        SceneManager.LoadScene("MainMenu");
    }
    void playClickSound()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(click);
    }
}
