/*
 * Loads an interstitial ad and then returns to the "00-menu" scene. Once the ad loads, it is shown
 * and the menu loads half a second later. A nine-second fallback coroutine starts with the request
 * and loads the menu itself if no ad has been shown by then. When ads are off, neither coroutine
 * runs and this component changes no scene.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;

public class ADManagerInterstitial : MonoBehaviour
{
    private InterstitialAd interstitial;
    private bool useLoad = false;
    /// <summary>
    /// Set when the ad is shown, so the nine-second fallback does not load the menu a second time.
    /// </summary>
    private bool flagLoad = false;

    void Start()
    {
        if (GL.OneStart && PlayerPrefs.HasKey("FlagAds"))
        {
            GL.FlagAds = IntInBool(PlayerPrefs.GetInt("FlagAds"));
        }

        RequestBanner();
    }

    public void RequestBanner()
    {
        if (GL.FlagAds)
        {
            string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

            interstitial = new InterstitialAd(adUnitId);

            AdRequest request = new AdRequest.Builder().Build();

            interstitial.OnAdLoaded += ShowInterstitialAd;

            interstitial.LoadAd(request);

            useLoad = true;

            // Started right after LoadAd, so the scene still returns to the menu after 9 s if
            // OnAdLoaded never fires.
            StartCoroutine(LoadMenuStartPR());
        }
    }

    void ShowInterstitialAd(object o, System.EventArgs e)
    {
        interstitial.Show();
        flagLoad = true;

        StartCoroutine(LoadMenuStart());
    }

    void OnDestroy()
    {
        if (useLoad)
        {
            interstitial.OnAdLoaded -= ShowInterstitialAd;
            interstitial.Destroy();
        }
    }

    private bool IntInBool(int flag)
    {
        if (flag == 1)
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

    private IEnumerator LoadMenuStart()
    {
        yield return new WaitForSeconds(0.5f);

        Application.LoadLevel("00-menu");
    }

    private IEnumerator LoadMenuStartPR()
    {
        yield return new WaitForSeconds(9f);

        if (!flagLoad)
        {
            Application.LoadLevel("00-menu");
        }
    }
}
