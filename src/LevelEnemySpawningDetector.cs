using UnityEngine;

/// <summary>
/// One-shot trigger that wakes an enemy group when the player enters, then removes itself.
/// </summary>
public class LevelEnemySpawningDetector : MonoBehaviour
{
    public GameObject enemies;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            if (enemies.activeSelf)
            {
                // Removed either way, so it fires at most once.
                Destroy(gameObject);
            }
            else
            {
                enemies.SetActive(true);
                Destroy(gameObject);
            }
        }
    }
}
