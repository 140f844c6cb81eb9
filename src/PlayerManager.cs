/*
 * Follows the player's health and ends the level when it runs out. Awake caches the damage
 * handler, event handler and inventory and publishes Instance. Each frame, Update copies health
 * into the health bar and, the first time health is 0 or less, logs a failure, hides the crosshair
 * and schedules ShowMissionFailedScreen 1.5 s later. That method mutes all audio, triggers an ad,
 * plays the failure sound, hides the gameplay GUI and shows the failed screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerManager : MonoBehaviour
{
    public static PlayerManager Instance;
    vp_PlayerInventory m_Inventory = null;

    public vp_FPPlayerEventHandler PlayerEventHandler = null;

    public bool temp;

    public GameObject missionFailedScreen;

    public Image healthBar;

    vp_FPPlayerDamageHandler damageHandler;

    public LevelManagerScript levelManager;
    bool isMissionFaiiled = false;

    public GameObject crossHair;

    void Awake()
    {
        damageHandler = GetComponent<vp_FPPlayerDamageHandler>();
        PlayerEventHandler = FindObjectOfType<vp_FPPlayerEventHandler>();
        Instance = this;
        m_Inventory = transform.GetComponent<vp_PlayerInventory>();
    }


    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // While temp is true, a ground-stomp camera event is sent every frame, not just once.
        if (temp)
        {
            PlayerEventHandler.CameraGroundStomp.Send(1.0f);
        }

        // Updates stop once the bar reaches 0, so the bar stays empty even if health later rises.
        // Health 100 gives a full bar, and 50 gives half.
        if (healthBar.fillAmount > 0)
        {
            healthBar.fillAmount = damageHandler.CurrentHealth / 100;
        }

        // The flag makes the failure steps run only once, even though health stays at 0 for many
        // frames.
        if (damageHandler.CurrentHealth <= 0 && isMissionFaiiled == false)
        {
            Invoke("ShowMissionFailedScreen", 1.5f);
            GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "Env ID " + FindObjectOfType<UserStatsHolder>().selectedEnvID + " Level ID  " + FindObjectOfType<UserStatsHolder>().selectedLevelID + " Failed");
            crossHair.SetActive(false);
            isMissionFaiiled = true;
        }
    }

    void ShowMissionFailedScreen()
    {
        StopAllAudioSource();
        LevelManagerScript.instance.TriggerAds(4);
        GameObject.FindGameObjectWithTag("GP_SoundManager").GetComponent<GamePlaySoundHandler>().TriggerMissionFailedSoundEffect();
        levelManager.SetGUIStatus(false);

        missionFailedScreen.SetActive(true);
    }

    /// <summary>
    /// Mutes every AudioSource present at the time of the call. Sources created later are not
    /// muted.
    /// </summary>
    public void StopAllAudioSource()
    {
        AudioSource[] sources = FindObjectsOfType<AudioSource>();

        for (int i = 0; i < sources.Length; i++)
        {
            sources[i].mute = true;
        }
    }
}
