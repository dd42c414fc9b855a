// Stand-in for the Flurry analytics plug-in: FlurryAnalytics.Instance().LogEvent prints the event and sends nothing.
using UnityEngine;

public class FlurryAnalytics
{
	private static FlurryAnalytics instance;

	/// <summary>The one analytics session (started on the first call).</summary>
	public static FlurryAnalytics Instance()
	{
		if (instance == null)
		{
			instance = new FlurryAnalytics();
			Debug.Log("[analytics] session started (stand-in: nothing is sent)");
		}
		return instance;
	}

	public void LogEvent(string eventName)
	{
		Debug.Log("[analytics] event: " + eventName);
	}
}
