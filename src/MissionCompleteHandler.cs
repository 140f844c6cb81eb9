/*
 * Handles finishing a level when the mission-complete panel is enabled. OnEnable logs the
 * completion, triggers an ad, switches to the victory music and pays the level's cash reward. It
 * also unlocks the next level for the current environment. The reward is saved at once, while the
 * AddCash coroutine only counts the on-screen label up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MissionCompleteHandler : MonoBehaviour
{
    [Header("According to Level Rewarded Amount")]
    public int[] RewardedAmount;

    public TextMeshProUGUI cashTM;
    public int getRewardedAmount;

    public GameObject crossHair;

    UserStatsHolder statsHolder;

    public GamePlaySoundHandler soundHandler;

    void Awake()
    {
        // Finds the holder by tag in Awake, so it must exist before this panel first enables.
        statsHolder = GameObject.FindGameObjectWithTag("MainDataHolder").GetComponent<UserStatsHolder>();

    }
    private void OnEnable()
    {
        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "Env ID " + FindObjectOfType<UserStatsHolder>().selectedEnvID + " Level ID  " + FindObjectOfType<UserStatsHolder>().selectedLevelID + " Complted");

        LevelManagerScript.instance.TriggerAds(3);

        LevelManagerScript.instance.StopAllAudioSource();
        soundHandler.source.clip = soundHandler.BGSoundsEffect[1];
        soundHandler.source.volume = 0.6f;
        soundHandler.source.Play();

        // The reward array is indexed from zero and level IDs from one: level 1 uses
        // RewardedAmount[0]. The array needs at least selectedLevelID entries.
        getRewardedAmount = RewardedAmount[statsHolder.selectedLevelID - 1];
        // The reward is saved before the animation starts, so the saved cash is correct even if
        // the count-up is cut short.
        PlayerPrefs.SetInt("currentCash", PlayerPrefs.GetInt("currentCash") + getRewardedAmount);

        crossHair.SetActive(false);
        StartCoroutine(AddCash(getRewardedAmount, 500));


        // Level 10 hides the Next button and does not raise progress, so progress goes no higher
        // from this handler.
        if (statsHolder.selectedLevelID == 10)
        {
            btnNext.SetActive(false);
        }
        else
        {
            if (statsHolder.selectedEnvID == 1)
            {
                // Progress rises only when the player finishes the newest unlocked level. With
                // progress 3, finishing level 3 stores 4 and unlocks level 4; replaying level 2
                // leaves it at 3.
                if (PlayerPrefs.GetInt("PoolEnvProgress") == statsHolder.selectedLevelID)
                {
                    PlayerPrefs.SetInt("PoolEnvProgress", PlayerPrefs.GetInt("PoolEnvProgress") + 1);
                }
            }
            else if (statsHolder.selectedEnvID == 2)
            {
                if (PlayerPrefs.GetInt("TurrenEnvProgress") == statsHolder.selectedLevelID)
                {
                    PlayerPrefs.SetInt("TurrenEnvProgress", PlayerPrefs.GetInt("TurrenEnvProgress") + 1);
                }
            }
            else if (statsHolder.selectedEnvID == 3)
            {
                if (PlayerPrefs.GetInt("ForestEnvProgress") == statsHolder.selectedLevelID)
                {
                    PlayerPrefs.SetInt("ForestEnvProgress", PlayerPrefs.GetInt("ForestEnvProgress") + 1);
                }
            }
        }
    }
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Counts the label up in steps of multiplier every 0.05 s; the last step adds only what is
    /// left, so 1200 with step 500 adds 500, 500, 200. The label must hold an integer string.
    /// </summary>
    IEnumerator AddCash(int amount, int multiplier)
    {
        for (int i = 0; i < amount; i += multiplier)
        {
            yield return new WaitForSeconds(0.05f);
            cashTM.text = (int.Parse(cashTM.text) + Mathf.Min(multiplier, amount - i)).ToString();
            GameObject.FindGameObjectWithTag("GP_SoundManager").GetComponent<GamePlaySoundHandler>().PlayRandomCoinEffect();
        }
    }
    /// <summary>
    /// Hidden after the last level, so the player cannot move on from level 10.
    /// </summary>
    public GameObject btnNext;
}
