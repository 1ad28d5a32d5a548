// Stand-in for the StartApp ads SDK (not in this repo): banners held by position and offer ads counted, nothing fetched or drawn; called members only.
using System.Collections.Generic;
using UnityEngine;

namespace StartApp
{
    public static class StartAppWrapper
    {
        public enum BannerType { STANDARD, THREED }
        public enum BannerPosition { BOTTOM, TOP }

        public static readonly Dictionary<BannerPosition, BannerType> banners = new Dictionary<BannerPosition, BannerType>();

        public static void addBanner(BannerType type, BannerPosition position) { banners[position] = type; }

        public static void removeBanner(BannerPosition position) { banners.Remove(position); }
    }
}

public class StartAppAd : MonoBehaviour
{
    static StartAppAd current;
    public int offerAdsShown;

    // The one placed in a scene, or one made on first use that outlives scene loads.
    public static StartAppAd instance
    {
        get
        {
            if (!current)
            {
                GameObject holder = new GameObject("StartAppAd");
                DontDestroyOnLoad(holder);
                current = holder.AddComponent<StartAppAd>();
            }
            return current;
        }
    }

    void Awake() { current = this; }

    public void showOfferAd() { offerAdsShown++; }
}
