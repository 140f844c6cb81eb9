using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Empty component with no behaviour.
/// </summary>
public class EpisodeOneLevelController : MonoBehaviour
{
    public void OnEnable()
    {

    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
