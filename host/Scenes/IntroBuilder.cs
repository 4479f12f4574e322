// Scene 0, Intro: the intro script with its iGUI tree, and the objects that the game keeps across
// scenes (SocialPlatformManager with its loading popup prefab).
using UnityEngine;

namespace Host
{
	public static class IntroBuilder
	{
		public static void Build()
		{
			Gui.Build<iGUICode_Intro>("root1", "root1: image1");
			GameObject loading = Engine.Prefab("LoadingGC", prefab =>
			{
				Gui.Build<iGUICode_LoadingGC>("root1", "root1: image1 loadingIndicator1").transform.SetParent(prefab.transform, false);
			});
			GameObject social = new GameObject("SocialPlatformManager");
			Gui.Set(social.AddComponent<SocialPlatformManager>(), "loading", loading);
		}
	}
}
