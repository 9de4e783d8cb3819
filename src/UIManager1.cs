/*
 * Drives the in-level interface: pause, resume, restart, menu and next-level buttons, the win and
 * lose dialogs, a three-step rate prompt, and the rewarded-video level skip. Progress lives in
 * PlayerPrefs under CurrentLevel, UnlockLevels, RateUs and isAdsoff. Scene changes go through the
 * Loading coroutine, which holds an asynchronous load. Through the static Instance and
 * asyncLevelLoad, the ad close handler in AdmobVGScript can later release that load.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class UIManager1 : MonoBehaviour
{
    public static UIManager1 Instance;
    public Transform LoadingDailog;
    public Transform pauseDailog;
    public Transform gameLoseDailog;
    public Transform gameWinDailog;
    public GameObject skipDailog;
    public GameObject helpDailog;
    public GameObject[] rateUs;
    public Button nextButton;
    public GameObject skipBtn;
    public AudioClip gameWin;
    public AudioClip gameLose;
    public AudioSource []stopAudios;
    public GameObject skipIntroBtn;

    bool callOnce=true;
    [HideInInspector]
    public AsyncOperation asyncLevelLoad;
    AudioSource myAudio;

    void Awake()
    {
        // Each new UIManager1 overwrites Instance, so the ad close handler reaches the manager of
        // the current scene.
        Instance=this;
    }

    void Start()
    {
        myAudio=GetComponent<AudioSource>();
        // The skip button appears only with ads on, not on level 25, and only when one is
        // assigned.
        if (PlayerPrefs.GetInt("isAdsoff")==0 && PlayerPrefs.GetInt("CurrentLevel")!=25 && skipBtn)
        {
            skipBtn.SetActive(true);
        }
    }

    void Update()
    {
        try
        {
            if (asyncLevelLoad!=null)
            {
            }
        }
        catch (System.NullReferenceException)
        {
            Debug.Log("Async not loaded!");
        }
    }
    void PlayButtonSound()
    {
    }

    public void GameOverUI(string status)
    {
        if (status=="win")
        {
            gameWinDailog.gameObject.SetActive(true);          
            UnlockNextLevel();
            ShowRateUs();
            // A win disables every listed AudioSource; nothing in the win path turns them back on.
            for(int i=0; i<stopAudios.Length; i++)
            {
                stopAudios[i].enabled=false;
            }
            // Analytics are logged only outside the Windows and macOS editors.
            if (Application.platform!=RuntimePlatform.WindowsEditor && Application.platform!=RuntimePlatform.OSXEditor)
            {
                GoogleAnalyticsV4.instance.LogScreen("Win Level:"+(PlayerPrefs.GetInt("CurrentLevel")));
            }
        }
        else
        {
            gameLoseDailog.gameObject.SetActive(true);
            if (Application.platform!=RuntimePlatform.WindowsEditor && Application.platform!=RuntimePlatform.OSXEditor)
            {
                GoogleAnalyticsV4.instance.LogScreen("Lose Level:"+(PlayerPrefs.GetInt("CurrentLevel")));
            }
        }
    }
    public void UnlockNextLevel()
    {
        // Unlocking advances only when the level just won is the highest unlocked one:
        // UnlockLevels 5 with CurrentLevel 5 becomes 6, but winning level 3 leaves it at 5. From
        // level 25 on, nothing unlocks and the Next button is hidden.
        if (PlayerPrefs.GetInt("CurrentLevel")<25)
        {
            if (PlayerPrefs.GetInt("UnlockLevels")==PlayerPrefs.GetInt("CurrentLevel"))
            {
                PlayerPrefs.SetInt("UnlockLevels", PlayerPrefs.GetInt("UnlockLevels")+1);
            }
        }
        else
        {
            nextButton.gameObject.SetActive(false);
        }
    }
    public void SkipIntro()
    {
        GameManager.instance.StopIntro();
        GameManager.instance.StopInitialAnime();        
    }
    void ShowRateUs()
    {
        if (PlayerPrefs.GetInt("RateUs")==0)
        {
            int level=PlayerPrefs.GetInt("CurrentLevel");
            // The prompt opens only on wins at levels 1, 4, 7 or 10, and only until RateGame
            // stores RateUs as 1.
            if (level==1 || level==4 || level==7 || level==10)
            {
                rateUs[0].SetActive(true);
            }
        }
    }

    /// <summary>
    /// The rate prompts step through rateUs[0], [1] and [2], so the array needs at least three
    /// entries.
    /// </summary>
    public void OpenRateUs2()
    {
        rateUs[0].SetActive(false);
        rateUs[1].SetActive(true);
    }
    public void OpenRateUs3()
    {
        rateUs[0].SetActive(false);
        rateUs[1].SetActive(false);
        rateUs[2].SetActive(true);
    }
    public void CloseRateUs3()
    {
        rateUs[2].SetActive(false);
    }
    public void RateGame()
    {
        rateUs[1].SetActive(false);
        rateUs[2].SetActive(false);
        Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_PACKAGE_NAME");
        // Saving RateUs as 1 stops ShowRateUs from prompting again.
        PlayerPrefs.SetInt("RateUs", 1);
        PlayerPrefs.Save();
    }
    public void PauseGame()
    {
        PlayButtonSound();
        // A timeScale of 0 freezes scaled time, and disabling the sources silences audio;
        // ResumeGame reverses both.
        Time.timeScale=0;
        for(int i=0; i<stopAudios.Length; i++)
        {
            stopAudios[i].enabled=false;
        }
        pauseDailog.gameObject.SetActive(true);
    }
    public void ResumeGame()
    {
        PlayButtonSound();
        Time.timeScale=1;
        for(int i=0; i<stopAudios.Length; i++)
        {
            stopAudios[i].enabled=true;
        }
        pauseDailog.gameObject.SetActive(false);
    }
    public void RestartGame()
    {
        PlayButtonSound();
        // timeScale must be back to 1 before Loading starts, because its two-second wait runs in
        // scaled time and would never end while paused.
        Time.timeScale=1;
        pauseDailog.gameObject.SetActive(false);
        LoadingDailog.gameObject.SetActive(true);
        StartCoroutine(Loading(3));
    }
    public void MainMenu()
    {
        PlayButtonSound();
        Time.timeScale=1;
        pauseDailog.gameObject.SetActive(false);
        LoadingDailog.gameObject.SetActive(true);
        StartCoroutine(Loading(1));
    }

    public void NextLevel()
    {
        PlayButtonSound();
        Time.timeScale=1;
        gameWinDailog.gameObject.SetActive(false);
        LoadingDailog.gameObject.SetActive(true);
        // CurrentLevel is raised before the load begins.
        PlayerPrefs.SetInt("CurrentLevel", PlayerPrefs.GetInt("CurrentLevel")+1);
        StartCoroutine(Loading(3));
    }
    public void ShowRewardedVideo()
    {
        PlayerPrefs.SetInt("Skip", 0);
        // With ads off the button does nothing; otherwise a missing video opens skipDailog, which
        // NoVideoOK closes.
        if (PlayerPrefs.GetInt("isAdsoff")==0)
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                UnityAdsHelper.ShowAd("rewardedVideo", RewardedVideoResult);
            }
            else
            {
                skipDailog.SetActive(true);
            }
        }
    }
    // The level is skipped only when the player watches the video to its end.
    void RewardedVideoResult(ShowResult result)
    {
        if (result==ShowResult.Finished)
        {
            SkipLevelAdsSuccess();
        }
    }
    public void NoVideoOK()
    {
        skipDailog.SetActive(false);
    }
    public void HelpOK()
    {
        helpDailog.SetActive(false);
    }
    public void SkipLevelAdsSuccess()
    {
        // A video skip works only on the highest unlocked level and only up to level 9, raising
        // both values by one: 9 and 9 become 10 and 10, while 10 and 10 stay unchanged.
        if (PlayerPrefs.GetInt("UnlockLevels")==PlayerPrefs.GetInt("CurrentLevel") && 
                                                PlayerPrefs.GetInt("UnlockLevels")<=9)
        {
            PlayerPrefs.SetInt("UnlockLevels", PlayerPrefs.GetInt("UnlockLevels")+1);
            PlayerPrefs.SetInt("CurrentLevel", PlayerPrefs.GetInt("CurrentLevel")+1);
            PlayerPrefs.Save();
            AdsHandler.Instance.adstatus=0;
            StartCoroutine(Loading(3));
        }
    }
    void callAd()
    {
        if (PlayerPrefs.GetInt("isAdsoff")==0)
        {
            AdsHandler.Instance.LoadAd();
        }
    }

    /// <summary>
    /// The scene loads with activation held back. Offline or with ads off, a direct synchronous
    /// load is used instead. Otherwise an ad is requested, and the ad's close handler later
    /// allows activation.
    /// </summary>
    IEnumerator Loading(int sceneIndex)
    {
        asyncLevelLoad=SceneManager.LoadSceneAsync(sceneIndex);
        asyncLevelLoad.allowSceneActivation=false;
        // The loading dialog stays up for two seconds of scaled time before anything else happens.
        yield return new WaitForSeconds(2f);
        // Saving the index lets the ad close handler pick which manager's held load to release.
        PlayerPrefs.SetInt("Scene", sceneIndex);
        if (Application.internetReachability==NetworkReachability.NotReachable || PlayerPrefs.GetInt("isAdsoff")!=0)
        {
            // The synchronous load replaces the scene without going through the held asynchronous
            // operation.
            SceneManager.LoadScene(sceneIndex);
            yield break;
        }
        else
        {
            try
            {
                callAd();
                yield break;
            }
            catch
            {
                // If requesting the ad throws, activation is released at once so the held load
                // does not wait forever.
                asyncLevelLoad.allowSceneActivation=true;
            }
        }
    }
}
