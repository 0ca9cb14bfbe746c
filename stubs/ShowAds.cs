// A plain stand-in for the AdMob ads, which can't be had here: no network, nothing drawn.

/// <summary>
/// Requests an interstitial, then shows it when asked.
/// </summary>
public class ShowAds
{
	public static ShowAds Instance = new ShowAds();
	bool requested;

	public void InitializeAdmobInterstitial() => requested = true;

	public void ShowAdmobInterstitial()
	{
		if (requested)
			requested = false;
	}
}
