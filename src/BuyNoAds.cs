/*
 * Drives the remove-ads button. Start restores the ad flag on first run and hides the button if
 * ads are already off. When Billing reports a successful purchase, this hides the banner through
 * ADManager and clears the flag. It also saves 0 under "FlagAds" so later runs start without ads.
 */
using UnityEngine;
using OnePF;

public class BuyNoAds : MonoBehaviour
{	
    public Transform NoAdsButton;

	void Start ()
	{
        if (GL.OneStart && PlayerPrefs.HasKey("FlagAds"))
        {
            GL.FlagAds = IntInBool(PlayerPrefs.GetInt("FlagAds"));
        }

        if (!GL.FlagAds)
        {
            NoAdsButton.gameObject.SetActive(false);
        }
	}

	public void NoAdsBuy()
	{
		GetComponent<Billing>().buy_no_ads();
	}
	
	public void NoAdsBuySucceded()
	{
		GetComponent<ADManager>().HideBannerAd();
		GL.FlagAds = false;
		PlayerPrefs.SetInt("FlagAds", 0);
        NoAdsButton.gameObject.SetActive(false);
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
}
