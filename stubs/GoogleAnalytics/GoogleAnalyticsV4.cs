// Stand-in for the Google Analytics plugin: logs timing hits instead of sending them.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public void LogTiming(string timingCategory, long timingInterval, string timingName, string timingLabel)
	{
		Debug.Log("Timing hit: " + timingCategory + " " + timingInterval + " " + timingName + " " + timingLabel);
	}

	public void LogTiming(TimingHitBuilder builder)
	{
		LogTiming(builder.GetTimingCategory(), builder.GetTimingInterval(), builder.GetTimingName(), builder.GetTimingLabel());
	}
}
