// Stand-in for the ad network wrappers (InterstitialControl, MoreGames): each call prints one line; no ad is shown.
using System;

public static class InterstitialControl
{
	public static void ShowAd() { Console.WriteLine("ad shown"); }
	public static void ShowDoubleAd() { Console.WriteLine("double ad shown"); }
	public static void ShowDoubleAd(int number) { Console.WriteLine("double ad " + number + " shown"); }
	public static void ShowNoiAd(int number) { Console.WriteLine("noi ad " + number + " shown"); }
}

public static class MoreGames
{
	public static void Show() { Console.WriteLine("more games shown"); }
	public static void Hide() { Console.WriteLine("more games hidden"); }
}
