// Stand-in for the Google Mobile Ads SDK: no network. Loading marks an ad loaded; each load, show
// and destroy is written to the log, so a run shows which ads were asked for.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView
	{
		readonly string adUnitId;
		public BannerView(string adUnitId, AdSize size, AdPosition position) { this.adUnitId = adUnitId; }
		public void LoadAd(AdRequest request) { Debug.Log("Ads: banner loaded, " + adUnitId); }
		public void Destroy() { Debug.Log("Ads: banner destroyed, " + adUnitId); }
	}

	public class InterstitialAd
	{
		readonly string adUnitId;
		bool loaded;
		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
		public void LoadAd(AdRequest request) { loaded = true; Debug.Log("Ads: interstitial loaded, " + adUnitId); }
		public bool IsLoaded() { return loaded; }
		public void Show() { Debug.Log("Ads: interstitial shown, " + adUnitId); }
		public void Destroy() { loaded = false; Debug.Log("Ads: interstitial destroyed, " + adUnitId); }
	}
}
