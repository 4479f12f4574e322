// Scene 5, Videos: the movie script with its iGUI tree and the movie paths under Cutscenes/, in
// story order.
namespace Host
{
	public static class VideosBuilder
	{
		public static void Build()
		{
			iGUICode_Videos videos = Gui.Build<iGUICode_Videos>("root1", "root1: image1");
			Gui.Set(videos, "paths", new[]
			{
				"mundo1_intro", "mundo1_conclusion", "fase06_final", "fase07_intro", "fase07_conclusao",
				"fase12_conclusao", "fase13_intro", "fase13_conclusao", "fase18_conclusao",
				"fase24_conclusao_pt", "fase24_conclusao_en"
			});
		}
	}
}
