// Stand-in for the Google Mobile Ads plugin: an ad request and its builder.
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		internal readonly List<string> keywords;
		internal readonly List<string> testDevices;

		AdRequest(Builder builder)
		{
			keywords = new List<string>(builder.keywords);
			testDevices = new List<string>(builder.testDevices);
		}

		public class Builder
		{
			internal readonly List<string> keywords = new List<string>();
			internal readonly List<string> testDevices = new List<string>();

			public Builder AddKeyword(string keyword)
			{
				keywords.Add(keyword);
				return this;
			}

			public Builder AddTestDevice(string deviceId)
			{
				testDevices.Add(deviceId);
				return this;
			}

			public AdRequest Build()
			{
				return new AdRequest(this);
			}
		}
	}
}
