// Stand-in for the Appodeal ads SDK (not in this repo): the API works through the client the game's factory gives; ads load and play at once, nothing is fetched or drawn; called members only.
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Api
{
    public class Appodeal
    {
        public const int INTERSTITIAL = 1;
        public const int BANNER = 2;
        public const int BANNER_TOP = 4;
        public const int REWARDED_VIDEO = 8;

        static IAppodealAdsClient made;

        // The client the game's factory gives, made on first use and kept for the app's life.
        public static IAppodealAdsClient client
        {
            get { return made ?? (made = AppodealAdsClientFactory.GetAppodealAdsClient()); }
        }

        public static void disableLocationPermissionCheck() { client.disableLocationPermissionCheck(); }

        public static void initialize(string appKey, int adTypes) { client.initialize(appKey, adTypes); }

        public static void cache(int adTypes) { client.cache(adTypes); }

        public static bool isLoaded(int adTypes) { return client.isLoaded(adTypes); }

        public static bool show(int adTypes) { return client.show(adTypes); }

        public static void hide(int adTypes) { client.hide(adTypes); }

        public static void setInterstitialCallbacks(IInterstitialAdListener listener) { client.setInterstitialCallbacks(listener); }

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) { client.setRewardedVideoCallbacks(listener); }

        public static void setBannerCallbacks(IBannerAdListener listener) { client.setBannerCallbacks(listener); }
    }
}

namespace AppodealAds.Unity.Common
{
    public interface IInterstitialAdListener
    {
        void onInterstitialLoaded(bool isPrecache);
        void onInterstitialShown();
        void onInterstitialClosed();
    }

    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded();
        void onRewardedVideoShown();
        void onRewardedVideoFinished(int amount, string name);
        void onRewardedVideoClosed(bool finished);
    }

    public interface IBannerAdListener
    {
        void onBannerLoaded(bool isPrecache);
        void onBannerShown();
    }

    public interface IAppodealAdsClient
    {
        void disableLocationPermissionCheck();
        void initialize(string appKey, int adTypes);
        void cache(int adTypes);
        bool isLoaded(int adTypes);
        bool show(int adTypes);
        void hide(int adTypes);
        void setInterstitialCallbacks(IInterstitialAdListener listener);
        void setRewardedVideoCallbacks(IRewardedVideoAdListener listener);
        void setBannerCallbacks(IBannerAdListener listener);
    }
}

namespace AppodealAds.Unity.Android
{
    public class AndroidAppodealClient : IAppodealAdsClient
    {
        IInterstitialAdListener interstitialListener;
        IRewardedVideoAdListener videoListener;
        IBannerAdListener bannerListener;
        int loaded;
        public bool locationPermissionCheck { get; private set; } = true;
        public int bannerShownAt { get; private set; }

        // A banner position stands for the banner type.
        static int Types(int adTypes)
        {
            return (adTypes & Appodeal.BANNER_TOP) != 0 ? (adTypes & ~Appodeal.BANNER_TOP) | Appodeal.BANNER : adTypes;
        }

        public void disableLocationPermissionCheck() { locationPermissionCheck = false; }

        /// <summary>
        /// The app key is ignored and only caching happens here, whereas the SDK uses the key to
        /// start its session.
        /// </summary>
        public void initialize(string appKey, int adTypes) { cache(adTypes); }

        public void cache(int adTypes)
        {
            int fresh = Types(adTypes) & ~loaded;
            loaded |= fresh;
            if ((fresh & Appodeal.INTERSTITIAL) != 0) interstitialListener?.onInterstitialLoaded(false);
            if ((fresh & Appodeal.REWARDED_VIDEO) != 0) videoListener?.onRewardedVideoLoaded();
            if ((fresh & Appodeal.BANNER) != 0) bannerListener?.onBannerLoaded(false);
        }

        public bool isLoaded(int adTypes)
        {
            int types = Types(adTypes);
            return types != 0 && (loaded & types) == types;
        }

        // Interstitials and videos are used up by a showing, and the SDK's automatic caching (which
        // the game leaves on) loads the next; a banner stays up until hidden.
        public bool show(int adTypes)
        {
            if (!isLoaded(adTypes)) return false;
            int types = Types(adTypes);
            if ((types & Appodeal.INTERSTITIAL) != 0)
            {
                loaded &= ~Appodeal.INTERSTITIAL;
                interstitialListener?.onInterstitialShown();
                interstitialListener?.onInterstitialClosed();
            }
            if ((types & Appodeal.REWARDED_VIDEO) != 0)
            {
                loaded &= ~Appodeal.REWARDED_VIDEO;
                videoListener?.onRewardedVideoShown();
                // The finished callback reports an amount of 0 here, where the SDK reports the
                // reward set up for the placement.
                videoListener?.onRewardedVideoFinished(0, "");
                videoListener?.onRewardedVideoClosed(true);
            }
            if ((types & Appodeal.BANNER) != 0)
            {
                bannerShownAt = adTypes & (Appodeal.BANNER | Appodeal.BANNER_TOP);
                bannerListener?.onBannerShown();
            }
            cache(types & (Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO));
            return true;
        }

        public void hide(int adTypes)
        {
            // Hiding only clears the recorded position, since this stub draws no banner view to
            // remove.
            if ((Types(adTypes) & Appodeal.BANNER) != 0) bannerShownAt = 0;
        }

        public void setInterstitialCallbacks(IInterstitialAdListener listener) { interstitialListener = listener; }

        public void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) { videoListener = listener; }

        public void setBannerCallbacks(IBannerAdListener listener) { bannerListener = listener; }
    }
}
