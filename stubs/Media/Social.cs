// Stand-in (stubs/): Unity's Social, the phone's sign-in/leaderboard service: a plain stand-in that records and prints the board asked for.
using System;

namespace UnityEngine
{
	public static class Social
	{
		// Stub-only: the last leaderboard shown ("all" for the overview).
		public static string lastLeaderboard;

		public static void ShowLeaderboardUI() { Show("all"); }
		public static void ShowLeaderboardUI(string leaderboardID) { Show(leaderboardID); }

		static void Show(string id)
		{
			lastLeaderboard = id;
			Console.WriteLine("[leaderboard] " + id);
		}
	}
}
