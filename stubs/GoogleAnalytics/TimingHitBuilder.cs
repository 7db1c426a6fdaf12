// Stand-in for the Google Analytics plugin: builds a timing hit.
public class TimingHitBuilder
{
	string timingCategory = "";
	long timingInterval;
	string timingName = "";
	string timingLabel = "";

	public TimingHitBuilder SetTimingCategory(string timingCategory)
	{
		this.timingCategory = timingCategory;
		return this;
	}

	public TimingHitBuilder SetTimingInterval(long timingInterval)
	{
		this.timingInterval = timingInterval;
		return this;
	}

	public TimingHitBuilder SetTimingName(string timingName)
	{
		this.timingName = timingName;
		return this;
	}

	public TimingHitBuilder SetTimingLabel(string timingLabel)
	{
		this.timingLabel = timingLabel;
		return this;
	}

	public string GetTimingCategory()
	{
		return timingCategory;
	}

	public long GetTimingInterval()
	{
		return timingInterval;
	}

	public string GetTimingName()
	{
		return timingName;
	}

	public string GetTimingLabel()
	{
		return timingLabel;
	}
}
