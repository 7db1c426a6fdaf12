// Stand-in for the Google Mobile Ads plugin: details of an ad that failed to load.
using System;

namespace GoogleMobileAds.Api
{
	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}
}
