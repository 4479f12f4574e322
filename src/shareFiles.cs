using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Shares an image file with a text through the native share sheet; the last awakened instance is
/// the one getInstance returns.
/// </summary>
public class shareFiles : MonoBehaviour
{
	private static shareFiles instance;

	void Awake()
	{
		instance = this;
	}

	public static shareFiles getInstance()
	{
		return instance;
	}

	public void shareImage(string imagePath, string text, string subject)
	{
		StartCoroutine(loadFromFile(imagePath, text, subject));
	}

	/// <summary>
	/// Reads the image file and hands its bytes to the share sheet; a file that cannot be read, or
	/// an empty one, is logged and nothing is shared.
	/// </summary>
	private IEnumerator loadFromFile(string imagePath, string text, string subject)
	{
		WWW www = new WWW(imagePath);

		yield return www;

		if (www.error == null)
		{
			uint imgLength = Convert.ToUInt32(www.bytes.Length);

			if (imgLength == 0)
			{
				Debug.Log("Image bytes array is null");
				yield break;
			}

			IndieYP.ActivityView.Share(text, subject, www.bytes, imgLength, null);
		}
		else
		{
			Debug.Log("Error load image : " + www.error);
		}
	}
}
