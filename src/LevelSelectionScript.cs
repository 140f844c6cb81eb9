/*
 * Controls which level buttons can be pressed for the chosen environment. Each time the panel is
 * enabled, OnEnable locks every button, reads the environment ID from MainMenuManager, and unlocks
 * the buttons allowed by that environment's saved progress. Awake publishes the instance
 * statically.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelSelectionScript : MonoBehaviour
{
    public static LevelSelectionScript Instance;
    public Image[] btnLevelImage;
    public GameObject[] levelButtons;
    public int clickedEnvID;
    void Awake()
    {
        // Awake runs before OnEnable, so Instance is set by the time the panel first enables.
        Instance = this;
    }

    private void OnEnable()
    {
        // Locking first clears unlocks left over from an environment viewed earlier. Without it,
        // buttons from another environment could stay open.
        LockLevels();
        MMSoundHandler.Instance.TriggerLSSound();
        // MainMenuManager.OnEnvSelection sets tempEnvID, so that call must happen before this
        // panel is enabled.
        clickedEnvID = MainMenuManager.Instance.tempEnvID;

        print(clickedEnvID + " ID");

        SetUnLockingStatus(clickedEnvID);
    }
    
    void LockLevels()
    {
        for (int i = 0; i < levelButtons.Length; i++)
        {
            levelButtons[i].GetComponent<Button>().interactable = false;
            // The first child of each button is shown while the button is locked and hidden again
            // when it unlocks.
            levelButtons[i].transform.GetChild(0).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// With progress N, buttons 0..N-1 open; progress 3 unlocks the first three levels. A progress
    /// value above levelButtons.Length opens every button.
    /// </summary>
    void SetUnLockingStatus(int envID)
    {
        // Environment IDs other than 1, 2 and 3 leave every button locked. A progress of 0 or less
        // unlocks none.
        if (envID == 1)
        {
            int i = Mathf.Min(PlayerPrefs.GetInt("PoolEnvProgress"), levelButtons.Length);
            for (int z = 0; z < i; z++)
            {
                    levelButtons[z].GetComponent<Button>().interactable = true;
                    levelButtons[z].transform.GetChild(0).gameObject.SetActive(false);
            }
        }
        else if (envID == 2)
        {
            int i = Mathf.Min(PlayerPrefs.GetInt("TurrenEnvProgress"), levelButtons.Length);
            for (int z = 0; z < i; z++)
            {
                levelButtons[z].GetComponent<Button>().interactable = true;
                levelButtons[z].transform.GetChild(0).gameObject.SetActive(false);
            }
        }
        else if (envID == 3)
        {
            int i = Mathf.Min(PlayerPrefs.GetInt("ForestEnvProgress"), levelButtons.Length);
            for (int z = 0; z < i; z++)
            {
                levelButtons[z].GetComponent<Button>().interactable = true;
                levelButtons[z].transform.GetChild(0).gameObject.SetActive(false);
            }
        }
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
