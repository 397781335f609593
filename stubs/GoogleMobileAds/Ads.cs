// Stand-in for the Google Mobile Ads SDK types that src/GoogleMobileAds lacks. No ad network is
// reached: a blank ad loads at once, and each call prints a line.
using System;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	public class CustomNativeEventArgs : EventArgs { }

	public class Ad
	{
		readonly string kind;

		public event EventHandler<EventArgs> OnAdLoaded;

		protected Ad(string kind) { this.kind = kind; }

		public void LoadAd(AdRequest request)
		{
			Console.WriteLine("Ads: " + kind + " loaded");
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public void Show() => Console.WriteLine("Ads: " + kind + " shown");
		public void Hide() => Console.WriteLine("Ads: " + kind + " hidden");
		public void Destroy() => Console.WriteLine("Ads: " + kind + " destroyed");
	}

	public class BannerView : Ad
	{
		// The position is the game's own AdPosition enum, which this assembly cannot name.
		public BannerView(string adUnitId, AdSize adSize, Enum position) : base("banner") { }
	}

	public class InterstitialAd : Ad
	{
		public InterstitialAd(string adUnitId) : base("interstitial") { }
	}
}
