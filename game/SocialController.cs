using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

/// <summary>
/// Opens the sign-in service's leaderboards: one for all levels and one per level.
/// </summary>
public class SocialController
{
	static SocialController instance;

	public static SocialController INSTANCE
	{
		get
		{
			if (instance == null)
				instance = new SocialController();
			return instance;
		}
	}

	public void OpenHighscores()
	{
		Social.ShowLeaderboardUI();
	}

	public void OpenHighscores(int level)
	{
		// Each level has its own board, "level0" to "level9".
		GameCenterPlatform.ShowLeaderboardUI("level" + level, TimeScope.AllTime);
	}
}
