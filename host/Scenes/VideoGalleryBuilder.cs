// Scene 4, VideoGallery: the gallery script with its iGUI tree (the loading container, the slide
// panel whose first page holds the tile grid, the page arrows, the back button, the title) and the
// VideoManager with its six tile positions, the soon image and room for its pages.
using UnityEngine;

namespace Host
{
	public static class VideoGalleryBuilder
	{
		public static void Build()
		{
			iGUICode_VideoGallery gallery = Gui.Build<iGUICode_VideoGallery>("root1",
				"root1: image1 container1 slidePanel1 -image3 -image4 image5 -container2\n" +
				"container1: image2\n" +
				"slidePanel1: panel1\n" +
				"panel1: gridcontainer1\n" +
				"container2: imageWithShader1 loadingIndicator1");
			VideoManager manager = new GameObject("VideoManager").AddComponent<VideoManager>();
			Gui.Set(manager, "position", new[]
			{
				new Vector2(0.1f, 0.25f), new Vector2(0.5f, 0.25f), new Vector2(0.9f, 0.25f),
				new Vector2(0.1f, 0.75f), new Vector2(0.5f, 0.75f), new Vector2(0.9f, 0.75f)
			});
			// Six pages hold the 33 tiles of the largest list the manager expects (32 videos).
			GameObject[] pages = new GameObject[6];
			pages[0] = gallery.panel1.gameObject;
			Gui.Set(manager, "pages", pages);
			manager.soonMedia = Gui.Texture("video_soon");
		}
	}
}
