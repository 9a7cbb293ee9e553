// Stand-in (stubs/): Unity's Social and GameCenterPlatform, the phone's sign-in/leaderboard service: a plain stand-in that records and prints the board asked for.
using System;

namespace UnityEngine
{
	public static class Social
	{
		// Stub-only: the last leaderboard shown ("all" for the overview).
		public static string lastLeaderboard;

		public static void ShowLeaderboardUI() { Show("all"); }

		internal static void Show(string id)
		{
			lastLeaderboard = id;
			Console.WriteLine("[leaderboard] " + id);
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public enum TimeScope { AllTime }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public class GameCenterPlatform
	{
		public static void ShowLeaderboardUI(string leaderboardID, TimeScope timeScope) { Social.Show(leaderboardID); }
	}
}
