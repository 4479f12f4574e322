// Stand-in for the audio asset's AudioController (the sound device): prints what would be heard.
using UnityEngine;

public static class AudioController
{
	private static bool muted;

	public static void Play(string audioId)
	{
		if (!muted)
		{
			Engine.Print("sound", audioId);
		}
	}

	public static void Stop(string audioId)
	{
		if (!muted)
		{
			Engine.Print("sound", "stop " + audioId);
		}
	}

	public static void PlayMusic(string audioId, float volume, float delay, float startTime)
	{
		Engine.Print("music", audioId);
	}

	public static void StopMusic()
	{
		Engine.Print("music", "stop");
	}

	public static void MuteSound(bool mute)
	{
		muted = mute;
	}
}
