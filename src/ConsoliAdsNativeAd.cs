/*
 * On Start, shows a native ad on this object for sceneIndex, and on destroy hides the one for
 * sceneIndex; both are skipped without the ad singleton.
 */
using UnityEngine;

public class ConsoliAdsNativeAd : MonoBehaviour
{
    [Header("ConsoliAds NativeAd SceneIndex ")]
    public int sceneIndex;

    // Start is called before the first frame update
    void Start()
    {

        if (ConsoliAds.Instance != null)
        {
            ConsoliAds.Instance.ShowNativeAd(this.gameObject, sceneIndex);
        }
    }


    void OnDestroy()
    {
        if (ConsoliAds.Instance != null)
        {
            ConsoliAds.Instance.HideNative(sceneIndex);
        }

    }
}
