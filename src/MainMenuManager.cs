/*
 * Drives the main menu. Awake restores saved settings into the UI: progress counters, auto-fire
 * and sound toggles, cash, sensitivity highlight and ad elements. The button handlers move between
 * panels, change settings and record the chosen environment and level in UserStatsHolder.
 * GetClickLevelID turns the chosen environment into a scene name and loads it asynchronously
 * behind a loading bar. Other scripts use the static Instance, for example LevelSelectionScript,
 * which reads tempEnvID.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.Networking;

public class MainMenuManager : MonoBehaviour
{
    public static MainMenuManager Instance;

    [Header("Loading Screen")]
    public GameObject loadingScreen;
    public Image progressionBar;

    [Header("Generic Dialog")]
    public GameObject genericDialog;


    public GameObject mmPanel;
    public GameObject envSelectionPanel;
    public GameObject levelSelectionPanel;
    public GameObject inventorySelectionPanel;

    public int tempEnvID;

    public TextMeshProUGUI currentTextTM;
    public Image[] btnSensivity;
    public GameObject btnSetting;
    public GameObject exitPanel;



    public TextMeshProUGUI P_ProgressionCounter;
    public TextMeshProUGUI T_ProgressionCounter;
    public TextMeshProUGUI F_ProgressionCounter;

    public Color[] color;

    public Image btnAutoFire;
    public Image btnSound;
    public Sprite[] onOffSprites;

    public GameObject btnRemoveAds;

    AsyncOperation asyncLoadLevel;

    public Image BG;
    public Sprite bgSprite;

    public GameObject iconAdObj;


    void Awake()
    {
        Instance = this;
        int pFillAmount = PlayerPrefs.GetInt("PoolEnvProgress");
        int tFillAmount = PlayerPrefs.GetInt("TurrenEnvProgress");
        int fFillAmount = PlayerPrefs.GetInt("ForestEnvProgress");

        // The banner ad is shown only while the saved RemoveAds value is 0. Any non-zero value
        // also hides the remove-ads button further down.
        if (PlayerPrefs.GetInt("RemoveAds") == 0)
        {
            ConsoliAds.Instance.ShowBanner(0);
        }

        // The counters are capped for display only; the saved progress is left as is. A stored 11
        // shows "10/10", and 4 shows "4/10".
        if (pFillAmount > 10) { pFillAmount = 10; }
        if (tFillAmount > 10) { tFillAmount = 10; }
        if (fFillAmount > 10) { fFillAmount = 10; }
        P_ProgressionCounter.text = pFillAmount.ToString() + "/" + "10";
        T_ProgressionCounter.text = tFillAmount.ToString() + "/" + "10";
        F_ProgressionCounter.text = fFillAmount.ToString() + "/" + "10";
        // A timeScale left at 0 by a paused scene would freeze the menu, so it is reset to normal
        // speed here.
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }

        if (PlayerPrefs.GetInt("isAutoFire") == 1)
        {
            btnAutoFire.overrideSprite = onOffSprites[1];
        }
        else
        {
            btnAutoFire.overrideSprite = onOffSprites[0];
        }

        if (PlayerPrefs.GetInt("isSound") == 1)
        {
            btnSound.overrideSprite = onOffSprites[1];
        }
        else
        {
            btnSound.overrideSprite = onOffSprites[0];
        }

        if (PlayerPrefs.GetInt("RemoveAds") != 0)
        {
            btnRemoveAds.SetActive(false);
        }
        currentTextTM.text = PlayerPrefs.GetInt("currentCash").ToString();


        // Shows the saved sensitivity without saving it again. The saved value is used as a button
        // index.
        OnSensivityClick(PlayerPrefs.GetInt("sensivity"));

        print("isAK47  :" + PlayerPrefs.GetInt("isAK47"));


        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "Main Menu");
        SetMMIconAdStatus(true);
        AndroidPermissionsUsage.Instance.InitiatePermissionsUsage();


        // Restores the physics step to 0.02 s whenever the menu loads.
        Time.fixedDeltaTime = 0.02f;
    }
    public void BtnOnAutoFireClick()
    {
        if (PlayerPrefs.GetInt("isAutoFire") == 1)
        {
            PlayerPrefs.SetInt("isAutoFire", 0);
            btnAutoFire.overrideSprite = onOffSprites[0];
        }
        else
        {
            PlayerPrefs.SetInt("isAutoFire", 1);
            btnAutoFire.overrideSprite = onOffSprites[1];
        }
    }
    /// <summary>
    /// A saved value of 1 shows sprite 1. When the flag is switched to 0, SetAllAudioSource gets
    /// true; when it is switched to 1, it gets false.
    /// </summary>
    public void BtnOnSoundClick()
    {
        if (PlayerPrefs.GetInt("isSound") == 1)
        {
            PlayerPrefs.SetInt("isSound", 0);
            btnSound.overrideSprite = onOffSprites[0];
            MMSoundHandler.Instance.SetAllAudioSource(true);
        }
        else
        {
            PlayerPrefs.SetInt("isSound", 1);
            btnSound.overrideSprite = onOffSprites[1];
            MMSoundHandler.Instance.SetAllAudioSource(false);
        }
    }

    /// <summary>
    /// IDs 0 to 3 map to the main menu and the three environment scenes. No other ID is mapped.
    /// </summary>
    public void BtnGamePlaySwitch(int envID)
    {
        string levelName = string.Empty;
        if (envID == 0)
        {
            levelName = "MainMenu";
        }
        else if (envID == 1)
        {
            levelName = "1_scifi1";
        }
        else if (envID == 2)
        {
            levelName = "2_scifi2";
        }
        else if (envID == 3)
        {
            levelName = "3_scifi3";
        }

        StartCoroutine(LoadLevel(levelName));
    }

    /// <summary>
    /// The scene is chosen from UserStatsHolder.selectedEnvID, while the analytics text uses
    /// tempEnvID. OnEnvSelection sets both to the same value.
    /// </summary>
    public void GetClickLevelID(int levelID)
    {
        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "Env ID " + tempEnvID + " Level ID  " + levelID);
        UserStatsHolder.Instance.selectedLevelID = levelID;
        BtnGamePlaySwitch(UserStatsHolder.Instance.selectedEnvID);
    }

    public void OnEnvSelection(int ID)
    {
        print(" ID");
        tempEnvID = ID;
        UserStatsHolder.Instance.selectedEnvID = ID;
    }

    /// <summary>
    /// Shows the loading screen and updates the bar once per frame until the load finishes. Unity
    /// reports async load progress up to 0.9 before activation, so dividing by 0.9 fills the bar.
    /// For example, progress 0.45 gives a fill of 0.5.
    /// </summary>
    public IEnumerator LoadLevel(string sceneName)
    {

        loadingScreen.SetActive(true);
        asyncLoadLevel = SceneManager.LoadSceneAsync(sceneName);

        while (!asyncLoadLevel.isDone)
        {
            progressionBar.fillAmount = asyncLoadLevel.progress / 0.9f;
            yield return null;
        }
    }

    /// <summary>
    /// Checks panels from the outermost in. The first active panel found decides the action, so if
    /// several are active, only the first one in this order is handled.
    /// </summary>
    public void BtnOnBack()
    {
        if (mmPanel.activeSelf)
        {
            exitPanel.SetActive(true);
        }
        else if (envSelectionPanel.activeSelf)
        {
            envSelectionPanel.SetActive(false);
            mmPanel.SetActive(true);
            btnSetting.SetActive(true);
        }
        else if (levelSelectionPanel.activeSelf)
        {
            MMSoundHandler.Instance.TriggerMMSound();
            levelSelectionPanel.SetActive(false);
            envSelectionPanel.SetActive(true);
            btnSetting.SetActive(false);

        }
        else if (inventorySelectionPanel.activeSelf)
        {
            MMSoundHandler.Instance.TriggerMMSound();
            inventorySelectionPanel.SetActive(false);
            mmPanel.SetActive(true);
            btnSetting.SetActive(true);
            BG.overrideSprite = bgSprite;
        }
    }
    public void SensivityController(int temp)
    {
        PlayerPrefs.SetInt("sensivity", temp);
        OnSensivityClick(temp);
     }

    /// <summary>
    /// Uses color[1] for the button whose index equals temp and color[0] for all others. A value
    /// outside the array leaves every button in color[0].
    /// </summary>
    public void OnSensivityClick(int temp)
    {
        for (int i = 0; i < btnSensivity.Length; i++)
        {
            if (temp == i)
            {
                btnSensivity[i].color = color[1];
            }
            else
            {
                btnSensivity[i].color = color[0];
            }
        }
    }

    public void OnGameQuit()
    {
        Application.Quit();
    }
    public void BtnRateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.garderix.counter.terrorist.robot");
    }
    public void BtnMoreGame()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
    }
    /// <summary>
    /// Shows an interstitial ad only while RemoveAds is 0, using the same condition as the banner
    /// in Awake.
    /// </summary>
    public void TriggerAds(int adsID)
    {

        if (PlayerPrefs.GetInt("RemoveAds") == 0)
        {
            ConsoliAds.Instance.ShowInterstitial(adsID);
        }
    }

    /// <summary>
    /// Starts the purchase for product 0. This method does not hide the remove-ads button; only
    /// Awake reads RemoveAds.
    /// </summary>
    public void BtnOnRemoveAdsClick()
    {
        GSF_InAppController.Instance.BuyInAppProduct(0);

    }

    public void SetMMIconAdStatus(bool toSet)
    {
        iconAdObj.SetActive(toSet);
    }
}
