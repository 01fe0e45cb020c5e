/*
 * Shows the result screen. Start reads the GameOver key that GameManager set, plays the matching
 * clip and opens the complete or failed dialog. A success on the highest unlocked level raises
 * UnlockedLevel by one, and from level 20 on the Next button is hidden. The buttons load MainMenu
 * or the Level scene, and NextButton first moves the stored level forward by one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour
{
    public GameObject levelCompleteDialog;
    public GameObject levelFailedDialog;
    public GameObject loading;
    public AudioClip levelComplete;
    public AudioClip levelFailed;
    public AudioClip click;
    private string gameOverPref;
    AudioSource audioSource;
    // Use this for initialization
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        gameOverPref = PlayerPrefs.GetString("GameOver");
        Debug.Log("Game Over Prefs = " + gameOverPref);
        if (gameOverPref == "Success")
        {
            PlayAudioOneShot(levelComplete);
            levelCompleteDialog.SetActive(true);
            // Only a win on the newest unlocked level unlocks another. Level 3 with UnlockedLevel
            // 3 gives 4, but a win on Level 2 leaves it at 3.
            if (PlayerPrefs.GetInt("Level") == PlayerPrefs.GetInt("UnlockedLevel"))
            {
                PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel") + 1);
            }

            if (PlayerPrefs.GetInt("Level") >= 20)
            {
                levelCompleteDialog.transform.GetChild(0).FindChild("Next").gameObject.SetActive(false);
            }
        }
        else
            if (gameOverPref == "Failed")
        {
            PlayAudioOneShot(levelFailed);
            levelFailedDialog.SetActive(true);
        }
    }

    public void PlayAudioOneShot(AudioClip clip)
    {
        audioSource.PlayOneShot(clip);
    }
    public void MenuBUtton()
    {
        loading.SetActive(true);
        SceneManager.LoadScene("MainMenu");
        Ads.instance.ShowAdmobInterstitialAd();
    }
    public void RestartButton()
    {
        loading.SetActive(true);
        PlayAudioOneShot(click);
        SceneManager.LoadScene("Level");
        Ads.instance.ShowRewardedAd();
    }
    public void NextButton()
    {
        loading.SetActive(true);
        PlayAudioOneShot(click);
        // GameManager reads Level in Awake, so the new value must be stored before the scene
        // loads.
        PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
        Time.timeScale = 1;
        SceneManager.LoadScene("Level");
        Ads.instance.ShowAdmobInterstitialAd();
    }

    
}
