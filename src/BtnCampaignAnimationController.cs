/*
 * Swaps two UI sprites back and forth when the matching public method is called. The upper
 * button's Image switches between images[0] and images[1]; the lower Image switches between
 * images[2] and images[3].
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnCampaignAnimationController : MonoBehaviour
{
    public Sprite[] images;

    public Button uppperButtonImage;
    public Image lowerImage;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// If the sprite is images[0] it becomes images[1]. Any other sprite, including a null one,
    /// becomes images[0]. So the first call always lands on one of the pair.
    /// </summary>
    public void UpperImages()
    {
        if (uppperButtonImage.GetComponent<Image>().sprite == images[0])
        {
            uppperButtonImage.GetComponent<Image>().sprite = images[1];
        }
        else
        {
            uppperButtonImage.GetComponent<Image>().sprite = images[0];
        }
    }
    public void LowerImages()
    {
        if (lowerImage.GetComponent<Image>().sprite == images[2])
        {
            lowerImage.GetComponent<Image>().sprite = images[3];
        }
        else
        {
            lowerImage.GetComponent<Image>().sprite = images[2];
        }
    }
}
