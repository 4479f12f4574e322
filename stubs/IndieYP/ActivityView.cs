// Stand-in for the native share sheet plug-in: sharing prints the text, subject and byte count.
using UnityEngine;

namespace IndieYP
{
	public static class ActivityView
	{
		public enum UIActivityType
		{
			PostToFacebook,
			PostToTwitter,
			Mail
		}

		public static void Share(string text, string subject, byte[] image, uint imageLength, UIActivityType[] excludedActivityTypes)
		{
			Engine.Print("share", text + " | " + subject + " | " + imageLength + " bytes");
		}
	}
}
