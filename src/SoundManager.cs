public class SoundManager
{
	/// <summary>
	/// Plaies the sfx.
	/// </summary>
	/// <param name="sfxId">Sfx identifier.</param>
	public static void PlaySfx (string sfxId)
	{
		AudioController.Play (sfxId);
	}
	
	/// <summary>
	/// Stops the sfx.
	/// </summary>
	/// <param name="sfxId">Sfx identifier.</param>
	public static void StopSfx (string sfxId)
	{
		AudioController.Stop (sfxId);
	}
	
	/// <summary>
	/// Plays the music of the given world.
	/// </summary>
	/// <param name="currentWorld">World identifier.</param>
	public static void PlayMusic (int currentWorld)
	{
		// Cases 5 and 6 are menu and theme music rather than worlds; other values play nothing.
		switch (currentWorld)
		{
			case 1: SoundManager.PlayMusic ("BgmBeach"); break;
			case 2: SoundManager.PlayMusic ("BgmForest"); break;
			case 3: SoundManager.PlayMusic ("BgmCity"); break;
			case 4: SoundManager.PlayMusic ("BgmParalympicGames"); break;
			case 5: SoundManager.PlayMusic ("BgmMenus"); break;
			case 6: SoundManager.PlayMusic ("BgmTheme"); break;
		}
	}

	public static void PlayMusic (string musicId)
	{
		// Plays at full volume with zero for the two remaining arguments.
		AudioController.PlayMusic (musicId, 1f, 0f, 0f);
	}

	public static void StopMusic ()
	{
		AudioController.StopMusic ();
	}
}
