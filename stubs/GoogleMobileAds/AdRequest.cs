// Stand-in for the Google Mobile Ads Unity plugin's AdRequest (GoogleMobileAds.Api): a request
// built with a Builder, listing the devices that get test ads.
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public const string TestDeviceSimulator = "SIMULATOR";

		public List<string> TestDevices { get; private set; }

		AdRequest(List<string> testDevices)
		{
			TestDevices = testDevices;
		}

		public class Builder
		{
			readonly List<string> mTestDevices = new List<string>();

			public Builder AddTestDevice(string deviceId)
			{
				mTestDevices.Add(deviceId);
				return this;
			}

			public AdRequest Build()
			{
				return new AdRequest(new List<string>(mTestDevices));
			}
		}
	}
}
