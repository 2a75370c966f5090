// Stand-in for the Google Mobile Ads Unity plugin's AdRequest (GoogleMobileAds.Api): a request
// built with a Builder; the test devices it names change nothing here.
namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public const string TestDeviceSimulator = "SIMULATOR";

		public class Builder
		{
			public Builder AddTestDevice(string deviceId)
			{
				return this;
			}

			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}
}
