// Stand-in for the in-app browser plug-in: opening a page prints its URL and title.
using UnityEngine;

public static class InAppBrowser
{
	public struct DisplayOptions
	{
		public string pageTitle;
		public string backButtonText;
		public bool displayURLAsPageTitle;
	}

	public static void OpenURL(string url, DisplayOptions displayOptions)
	{
		Engine.Print("browser", url + " title=" + displayOptions.pageTitle + " back=" + displayOptions.backButtonText);
	}
}
