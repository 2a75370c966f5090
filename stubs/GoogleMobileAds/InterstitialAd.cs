// Stand-in for the Google Mobile Ads Unity plugin's InterstitialAd (GoogleMobileAds.Api): a
// full-screen ad that loads at once; Show opens it and, as the user closes it, closes it again.
// A shown ad is used up. Every interstitial made is kept in All; each action prints one line.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
#pragma warning disable CS0067	// failing and leaving do not happen here
	public class InterstitialAd
	{
		public static readonly List<InterstitialAd> All = new List<InterstitialAd>();

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		public string AdUnitId { get; private set; }
		public int ShowCount { get; private set; }
		public bool IsDestroyed { get; private set; }

		bool mLoaded;

		public InterstitialAd(string adUnitId)
		{
			AdUnitId = adUnitId;
			All.Add(this);
		}

		public void LoadAd(AdRequest request)
		{
			mLoaded = true;
			Console.WriteLine("[AdMob] interstitial " + AdUnitId + " loaded");
			if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
		}

		public bool IsLoaded()
		{
			return mLoaded;
		}

		public void Show()
		{
			if (!mLoaded) return;
			mLoaded = false;
			ShowCount++;
			Console.WriteLine("[AdMob] interstitial " + AdUnitId + " shown and closed");
			if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
			if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
		}

		public void Destroy()
		{
			mLoaded = false;
			IsDestroyed = true;
			Console.WriteLine("[AdMob] interstitial " + AdUnitId + " destroyed");
		}
	}
#pragma warning restore CS0067
}
