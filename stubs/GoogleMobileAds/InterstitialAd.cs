// Stand-in for the Google Mobile Ads plugin: an interstitial ad that loads at once and is closed right after showing.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class InterstitialAd
	{
		// How many ads were shown in this process.
		public static int ShownCount;

		readonly string adUnitId;
		bool loaded;
		bool destroyed;
		// Kept only; no purchase is ever made, so it is never called.
		IInAppPurchaseHandler purchaseHandler;

		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosing;
		public event EventHandler<EventArgs> AdClosed;
		// Never raised: nobody leaves the application through a stand-in ad.
#pragma warning disable CS0067
		public event EventHandler<EventArgs> AdLeftApplication;
#pragma warning restore CS0067

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			if (destroyed) {
				AdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "ad was destroyed" });
				return;
			}
			loaded = true;
			AdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public bool IsLoaded()
		{
			return loaded && !destroyed;
		}

		public void Show()
		{
			if (!IsLoaded())
				return;
			loaded = false;
			ShownCount++;
			Debug.Log("Interstitial ad shown: " + adUnitId);
			// The user looks at the ad and closes it.
			AdOpened?.Invoke(this, EventArgs.Empty);
			AdClosing?.Invoke(this, EventArgs.Empty);
			AdClosed?.Invoke(this, EventArgs.Empty);
		}

		public void Destroy()
		{
			destroyed = true;
			loaded = false;
		}

		public void SetInAppPurchaseHandler(IInAppPurchaseHandler handler)
		{
			purchaseHandler = handler;
		}
	}
}
