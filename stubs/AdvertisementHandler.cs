// Stand-in for the banner advert plug-in: the ad service is not rebuilt, and nothing is shown or hidden.
public static class AdvertisementHandler
{
	public static void ShowAds() { }
	public static void HideAds() { }
}
