// Stand-in for the Google Mobile Ads Unity plugin's small types (GoogleMobileAds.Api): AdSize,
// AdPosition and the failed-to-load event arguments.
using System;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize("SmartBanner");
		public static readonly AdSize MediumRectangle = new AdSize("MediumRectangle");

		readonly string mName;

		AdSize(string name)
		{
			mName = name;
		}

		public override string ToString()
		{
			return mName;
		}
	}

	public enum AdPosition
	{
		Bottom,
		Center,
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
	}
}
