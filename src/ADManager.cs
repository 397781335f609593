/*
 * Shows a bottom banner ad while the shared ad flag is on. On the first run of the game, Start
 * restores that flag from PlayerPrefs before it requests the banner. The banner is shown only
 * after it finishes loading. HideBannerAd and OnDestroy act only when a banner was created.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class ADManager : MonoBehaviour
{
    private BannerView bannerView;
    /// <summary>
    /// Set only after bannerView is created, so the hide and destroy paths never use a null banner.
    /// </summary>
    private bool useLoad = false;

    void Start()
    {
        if (GL.OneStart && PlayerPrefs.HasKey("FlagAds"))
		{
			// A stored 1 means ads are on; any other stored value turns them off.
			GL.FlagAds = IntInBool(PlayerPrefs.GetInt("FlagAds"));
		}

        RequestBanner();
    }

    public void RequestBanner()
	{
        if (GL.FlagAds)
        {
            string adUnitId = "YOUR_BANNER_AD_UNIT_ID";

            bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);

            AdRequest request = new AdRequest.Builder().Build();

            bannerView.OnAdLoaded += ShowBannerAd;

            bannerView.LoadAd(request);

            useLoad = true;
        }
	} 

	void ShowBannerAd(object o, System.EventArgs e)
	{
        bannerView.Show();
	}

    public void HideBannerAd()
    {
        if (useLoad)
        {
            bannerView.Hide();
        }
    }

    void HandleOnAdFailedToLoad(object o, System.EventArgs e)
	{
        
	} 

	void OnDestroy()
	{
        if (useLoad)
        {
            bannerView.OnAdLoaded -= ShowBannerAd;
            bannerView.Destroy();
        }
	}

    private bool IntInBool(int flag)
	{
		if(flag == 1)
		{
			return true;
		}
		return false;
	}

    private int BoolInInt(bool flag)
    {
        if (flag)
        {
			return 1;
		}
		return 0;
    }
}
