/*
 * On Start, shows an icon ad on this object for sceneIndex, and on destroy removes it; both calls
 * are skipped when the ad singleton is absent.
 */
using UnityEngine;

public class ConsoliAdsIconAd : MonoBehaviour
{
    [Header("ConsoliAds IconAd SceneIndex ")]
    public int sceneIndex;

    // Start is called before the first frame update
    void Start()
    {

        if (ConsoliAds.Instance != null)
        {
            ConsoliAds.Instance.ShowIconAd(this.gameObject, sceneIndex);
        }
    }


    void OnDestroy()
    {
        if (ConsoliAds.Instance != null)
        {
            ConsoliAds.Instance.DestoryIconAd(this.gameObject, sceneIndex);
        }

    }
}
