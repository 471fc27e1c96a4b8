// Stand-in for the Heyzap leaderboard SDK (HeyzapLib) and the game's wrapper of its button (HeyZapControl):
// each call prints one line; nothing is sent anywhere.
using System;

public static class HeyzapLib
{
	public static void showLeaderboards() { Console.WriteLine("leaderboard shown"); }

	public static void submitScore(string score, string displayScore, string leaderboardId)
	{
		Console.WriteLine("score " + score + " submitted to " + leaderboardId + " as \"" + displayScore + "\"");
	}
}

public static class HeyZapControl
{
	public static string LeaderboardID = "leaderboard";

	public static void Show() { Console.WriteLine("leaderboard button shown"); }
	public static void Hide() { Console.WriteLine("leaderboard button hidden"); }
}
