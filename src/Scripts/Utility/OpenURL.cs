/*
 * Opens a link through a window.open call on the web-player platforms and through
 * Application.OpenURL everywhere else.
 */
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

public static class OpenURL
{
	public static void open(string url)
	{
		if (Application.platform == RuntimePlatform.WindowsWebPlayer ||
		    Application.platform == RuntimePlatform.OSXWebPlayer)
			Application.ExternalCall("window.open", url);
		else
			Application.OpenURL(url);
	}
}
