/*
 * Builds a video gallery from a remote XML list. On Start a coroutine downloads the list, fetches
 * each entry's thumbnail in turn and lays the entries out as clickable tiles, six per page, adding
 * pages to a slide panel as needed. Each tile's image stores its video URL in userData. OpenVideo
 * opens that URL in an in-app browser page titled in the current language. A loading container is
 * shown while the coroutine runs, and the single instance is reachable through getInstance after
 * Awake.
 */
using UnityEngine;
using System.Xml;
using System;
using System.Collections;
using System.Collections.Generic;

using iGUI;

public class VideoManager : MonoBehaviour {
	[SerializeField] int total;
	/// <summary>
	/// Tile positions for the six slots of a page, in the GUI's relative coordinates, indexed by
	/// slot.
	/// </summary>
	[SerializeField] private Vector2[] position = new Vector2[6];
	[SerializeField] public int page;
	/// <summary>
	/// Entries after the starting page are replaced by new panels as the gallery fills. The
	/// starting page's entry must already be set, because LoadGallery refreshes it.
	/// </summary>
	[SerializeField] private GameObject[] pages;

	private WWW resp_post;

	[Header("Thumbnails")]
	public Texture2D soonMedia;
	public Texture2D[] tempMedia;

	private InAppBrowser.DisplayOptions display = new InAppBrowser.DisplayOptions();
	private iGUIContainer newCont, newGrid;
	private static VideoManager instance;
	private String videos_url = "http://apps.gamestudio.example/rio2016/videos.xml";

	void Awake () {
		instance = this;
	}

	public static VideoManager getInstance(){
		return instance;
	}

	void Start () {
		StartCoroutine(LoadXML());
	}

	private IEnumerator LoadXML() {
		iGUICode_VideoGallery.getInstance ().container2.setEnabled(true);

		resp_post = new WWW (videos_url);
		yield return resp_post;

		print(resp_post.text);

		// On a download error nothing is built; only the loading container is hidden.
		if(resp_post.error == null)
		{
			XmlDocument dbXml = new XmlDocument();
			dbXml.LoadXml(resp_post.text);

			int step = 0;
			int slot = 0;

			// e.g. 8 video nodes give tiles 0 to 7 plus one extra placeholder tile at index 8,
			// since the loop below runs up to total inclusive.
			total = dbXml.SelectNodes ("rio2016/video").Count;

			tempMedia = new Texture2D[total];

			for(int i = 0; i <= total; i++)
			{
				string urlVideo = string.Empty;
				string thumb = string.Empty;

				if (i < total) {
					int temp = i + 1;

					// XPath positions start at 1, hence temp = i + 1.
					urlVideo = dbXml.SelectSingleNode ("rio2016/video[" + temp  + "]/url").InnerText;
					thumb = dbXml.SelectSingleNode ("rio2016/video[" + temp  + "]/thumb").InnerText;

					if (thumb.Length > 0) {
						thumb = "http://apps.gamestudio.example/rio2016/thumbs/" + thumb;
					
						WWW postMedia = new WWW (thumb);
						// Thumbnails download one at a time, each yield waiting for that request
						// to finish; a failed or empty thumb leaves a null texture.
						yield return postMedia;

						if (postMedia.error == null) {
							tempMedia [i] = postMedia.texture;
						} else {
							tempMedia [i] = null;
						}
					} else {
						tempMedia [i] = null;
					}
				}

				// Checked before a tile is placed, so the seventh tile on a page (step 6) opens a
				// new page; e.g. tiles 0 to 5 fill the first page and tile 6 starts the next page
				// at slot 0.
				if(step > 5) {
					page++;
					step = 0;
					slot = 0;

					pages[page] = iGUICode_VideoGallery.getInstance ().slidePanel1.newPanel().gameObject;
					pages[page].GetComponent<iGUIPanel>().style.normal.background = null;

					newGrid = pages[page].GetComponent<iGUIPanel>().addElementSilent<iGUIContainer>();
					newGrid.setPositionAndSize(new Rect(0.5f, 0.5f, 0.75f, 1f));

				} 

				if (i < total) {
					LoadGallery(i, slot, page, urlVideo, tempMedia[i]);
				} else {
					// The extra tile past the list shows the soonMedia placeholder, or no image
					// once there are 32 or more videos; either way it is marked locked.
					if (total >= 32) {
						LoadGallery(i, slot, page, urlVideo, null);
					} else {
						LoadGallery(i, slot, page, urlVideo, soonMedia);
					}
				}

				step++;
				slot++;
			}

			if(page > 0) {
				iGUICode_VideoGallery.getInstance().image3.setEnabled(true);
			}
		}

		iGUICode_VideoGallery.getInstance ().container2.setEnabled(false);
	}

	/// <summary>
	/// slot is the tile's place on the current page, 0 to 5, and picks the tile position from position.
	/// </summary>
	void LoadGallery(int video, int slot, int page, string url, Texture2D thumbnail) {
		if (thumbnail != null)
			print (thumbnail.name);

		// Tiles on later pages go into the grid created for the newest page, and page 0 tiles go
		// into the scene's fixed grid container.
		if (page > 0) {
			newCont = newGrid.addElementSilent<iGUIContainer> (); //PARTE IMPORTANTE DOS SETPOSITIONS
		} else {
			newCont = iGUICode_VideoGallery.getInstance ().gridcontainer1.addElementSilent<iGUIContainer>();
		}
		newCont.setPositionAndSize (new Rect (position[slot].x, position[slot].y, 0.32f, 0.38f));
		newCont.name = video + "-Thumb_" + video;
		newCont.setEnabled(true);

		iGUIImage img = newCont.addElementSilent<iGUIImage> (); //PARTE IMPORTANTE DOS SETPOSITIONS
		img.setPositionAndSize (new Rect (0.5f, 0.5f, 1f, 1f));
		img.setScale(1.1f);
		img.name = "1-img_Thumb";
		img.image = thumbnail;
		img.scaleMode = ScaleMode.ScaleToFit;

		// Hovering shrinks the image from 1.1 to 1 over 0.2 s; leaving springs it back to 1.1 with
		// an elastic ease over 0.5 s.
		iGUIScaleAnimation scale1 = img.addAction<iGUIScaleAnimation>("onMouseOver");
		iGUIScaleAnimation scale2 = img.addAction<iGUIScaleAnimation>("onMouseOut");

		scale1.from = new Vector2(1.1f, 1.1f);
		scale1.to = new Vector2(1f, 1f);
		scale1.time = 0.2f;

		scale2.easeType = iTweeniGUI.EaseType.easeOutElastic;
		scale2.from = new Vector2(1f, 1f);
		scale2.to = new Vector2(1.1f, 1.1f);
		scale2.time = 0.5f;

		img.refreshAnimations();

		newCont.refreshRect ();
		pages [page].GetComponent<iGUIPanel> ().refreshRect ();

		// "0" marks a tile as locked; OpenVideo then plays the locked sound instead of opening a
		// page.
		if(video < total) {
			//Describe the userData , is the video URL
			img.userData = url;
		} else {
			img.userData = "0";
		}

		img.clickCallback += OpenVideo;
	}

	public void OpenVideo(iGUIElement caller) {
		if ((string)caller.userData != "0") {
			SoundManager.PlaySfx ("sfx_button_click");
			SoundManager.StopMusic ();

			// page url
			string videoUrl = (string)caller.userData;
			string pageTitle;
			// Language 1 selects the English title and close label; any other value selects the
			// other strings.
			int language = iGUICode_VideoGallery.getInstance().lang;
			if (language != 1) {
				pageTitle = "Aventuras de Tom";
				display.backButtonText = "Fechar";
			} else {
				pageTitle = "Tom's Adventure";
				display.backButtonText = "Close";
			}
			// set in app browser parameters
			display.displayURLAsPageTitle = false;
			display.pageTitle = pageTitle;
				
			// open url
				InAppBrowser.OpenURL ("http://apps.gamestudio.example/rio2016/PlayVideosYoutube.php?url=" + WWW.EscapeURL(videoUrl) + "&title=" + WWW.EscapeURL(pageTitle), display);
			} else {
				SoundManager.PlaySfx ("sfx_button_locked");
			}
	}
}
