// Stand-in for the custom ads plug-in (not in this repo): records which of its icon ads and interstitials are up, nothing fetched or drawn; called members only.
using UnityEngine;

public class customAds : MonoBehaviour
{
    static customAds current;
    public bool iconAdsShown;
    public bool interstitialsShown;

    // The one placed in a scene, or one made on first use that outlives scene loads.
    public static customAds instance
    {
        get
        {
            if (!current)
            {
                GameObject holder = new GameObject("customAds");
                DontDestroyOnLoad(holder);
                current = holder.AddComponent<customAds>();
            }
            return current;
        }
    }

    void Awake() { current = this; }

    public void showCustomIconAds(bool show) { iconAdsShown = show; }

    public void showCustomInterstitials(bool show) { interstitialsShown = show; }
}
