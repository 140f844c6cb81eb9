using UnityEngine;

/// <summary>
/// Holds three target-highlight text objects and their backgrounds.
/// </summary>
public class TargetFocusHandler : MonoBehaviour
{
    public GameObject t1Text, t2Text, t3Text;

    public GameObject t1Bg, t2Bg, t3Bg;
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void FadeIn()
    {

    }
}
