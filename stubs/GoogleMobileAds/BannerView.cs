// Stand-in for the Google Mobile Ads Unity plugin's BannerView (GoogleMobileAds.Api): a banner
// of a size at a screen position that loads at once and is shown or hidden. Every banner made is
// kept in All so a test can see which are shown; each action prints one line.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
#pragma warning disable CS0067	// opening, closing and leaving come from taps on a real ad
	public class BannerView
	{
		public static readonly List<BannerView> All = new List<BannerView>();

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		public string AdUnitId { get; private set; }
		public AdSize Size { get; private set; }
		public AdPosition Position { get; private set; }
		public bool IsShown { get; private set; }

		public BannerView(string adUnitId, AdSize size, AdPosition position)
		{
			AdUnitId = adUnitId;
			Size = size;
			Position = position;
			All.Add(this);
		}

		public void LoadAd(AdRequest request)
		{
			Console.WriteLine("[AdMob] banner " + AdUnitId + " loaded (" + Size + ", " + Position + ")");
			if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
		}

		public void Show()
		{
			IsShown = true;
			Console.WriteLine("[AdMob] banner " + AdUnitId + " shown");
		}

		public void Hide()
		{
			IsShown = false;
			Console.WriteLine("[AdMob] banner " + AdUnitId + " hidden");
		}

		public void Destroy()
		{
			IsShown = false;
			Console.WriteLine("[AdMob] banner " + AdUnitId + " destroyed");
		}
	}
#pragma warning restore CS0067
}
