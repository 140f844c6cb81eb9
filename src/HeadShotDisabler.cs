using UnityEngine;

/// <summary>
/// The public method is meant to be called, such as from an animation event, to hide this object.
/// </summary>
public class HeadShotDisabler : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void HeadShotDisabler_()
    {
        gameObject.SetActive(false);
    }
}
