/*
 * Supplies the ads client interface, always creating the Android-backed client whatever the
 * platform.
 */
namespace AppodealAds.Unity
{
	using AppodealAds.Unity.Android;
	using AppodealAds.Unity.Common;
	using UnityEngine;

	internal class AppodealAdsClientFactory
	{
		internal static IAppodealAdsClient GetAppodealAdsClient() {
            return new AndroidAppodealClient();
		}
	}
}
