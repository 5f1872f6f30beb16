// Stand-in for the Google Play Games achievements service: writes each report to the console. Not Google Play Games.
using System;

public class GPGSManager
{
	public static GPGSManager Instance = new GPGSManager();

	public void EnteredRoofTop() => Console.WriteLine("achievement: EnteredRoofTop");
	public void EnteredDanceBar() => Console.WriteLine("achievement: EnteredDanceBar");
	public void KillAchievement() => Console.WriteLine("achievement: Kill");
}
