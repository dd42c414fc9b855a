// Stand-in for the Facebook plug-in: FacebookSNS.Instance() prints what it would post or do and posts nothing.
using UnityEngine;

public class FacebookSNS
{
	private static FacebookSNS instance;

	public static FacebookSNS Instance()
	{
		if (instance == null)
			instance = new FacebookSNS();
		return instance;
	}

	public void PostMessage(string message, string link)
	{
		Debug.Log("[facebook] would post: \"" + message + "\" with link " + link + " (stand-in: nothing is posted)");
	}

	public void Logout()
	{
		Debug.Log("[facebook] would log out (stand-in: not signed in)");
	}
}
