using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the cash count-up with a random coin sound.
/// </summary>
public class GamePlayStatsManager : MonoBehaviour
{
    public static GamePlayStatsManager Instance;
    public Text totalCashText;
    public Text totalGoldText;

    public Text cashText;

    public AudioClip[] coins;
    public AudioSource source;

    public GameObject musicManager;
    // Start is called before the first frame update
    void Start()
    {
        Instance = this;
    }

    public IEnumerator AddCash(int amount)
    {
        // Steps of 10 every 0.08 s; the last step adds only what is left.
        for (int i = 0; i < amount; i += 10)
        {
            yield return new WaitForSeconds(0.08f);
            cashText.text = (int.Parse(cashText.text)+Mathf.Min(10, amount - i)).ToString();
            source.PlayOneShot(coins[Random.Range(0, coins.Length)]);
        }
    }

}
