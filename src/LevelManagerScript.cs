using UnityEngine;

/// <summary>
/// Gameplay scene manager: fire mode, focus, ads, audio and the HUD.
/// </summary>
public class LevelManagerScript : MonoBehaviour
{
    public static LevelManagerScript instance;

    public int modeType;

    public GameObject btnFire;
    public GameObject gameplayGUI;
    public vp_FPPlayerEventHandler playerEventHandler;

    void Awake()
    {
        instance = this;
        // The menu's auto-fire setting holds from the level's start.
        BtnModeChanger();
    }

    public void BtnModeChanger()
    {
        if (PlayerPrefs.GetInt("isAutoFire") == 1)
        {
            SwitchToAutoFire();
        }
        else
        {
            SwitchToTapFire();
        }
    }

    /// <summary>
    /// Auto fire hides the fire button; GranadeController reads a hidden fire button as auto fire.
    /// </summary>
    public void SwitchToAutoFire()
    {
        btnFire.SetActive(false);
    }

    public void SwitchToTapFire()
    {
        btnFire.SetActive(true);
    }

    public void OutFocus()
    {
        playerEventHandler.Zoom.TryStop();
    }

    public void TriggerAds(int adsID)
    {
        if (PlayerPrefs.GetInt("RemoveAds") == 0)
        {
            ConsoliAds.Instance.ShowInterstitial(adsID);
        }
    }

    /// <summary>
    /// Stops rather than mutes, so music played right after is heard.
    /// </summary>
    public void StopAllAudioSource()
    {
        AudioSource[] sources = FindObjectsOfType<AudioSource>();

        for (int i = 0; i < sources.Length; i++)
        {
            sources[i].Stop();
        }
    }

    public void SetGUIStatus(bool toSet)
    {
        gameplayGUI.SetActive(toSet);
    }
}
