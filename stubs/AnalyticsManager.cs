// Stand-in for the analytics service: writes each event to the console. Not the analytics service.
using System;

public class AnalyticsManager
{
	public static AnalyticsManager Instance = new AnalyticsManager();

	public void OnDanceBarEntry() => Console.WriteLine("analytics: OnDanceBarEntry");
}
