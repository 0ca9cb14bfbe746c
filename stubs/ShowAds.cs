// A plain stand-in for the AdMob ads, which can't be had here: no network, nothing drawn.
public class ShowAds
{
	public static ShowAds Instance = new ShowAds();

	public void InitializeAdmobInterstitial()
	{
	}

	public void ShowAdmobInterstitial()
	{
	}
}
