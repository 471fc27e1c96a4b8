/*
 * Each test runs the menu scene through the Play base. Start resets static state, writes the
 * test's saved values and sets StoreControl.answer to 2, and a test may change that before tapping
 * a purchase. Run then feeds taps on named buttons, back and frame steps. The checks read which
 * panels are active, the stars and equipo values from PlayerPrefs, the loaded scene index, sprite
 * frames and font texts, and printed lines for sounds, ads, store calls and quitting.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	/// <summary>
	/// Reads activeSelf, the object's own flag, whatever its parents are.
	/// </summary>
	static bool Active(string name) { return Find(name).activeSelf; }

	/// <summary>
	/// Read from PlayerPrefs on each access, so it shows what the taps saved.
	/// </summary>
	static int Stars { get { return PlayerPrefs.GetInt("stars"); } }

	[Fact]
	public void ButtonsSwitchPanelsWithAdsOnTheExits()
	{
		Start();
		Assert.Contains("double ad 1 shown", Output);
		Run("tap play");
		Assert.True(Active("Levels") && !Active("Menu"));
		Assert.Contains("ad shown", Run("tap levelexit"));
		Assert.True(Active("Menu") && !Active("Levels"));
		Run("tap stars");
		Assert.True(Active("Stars") && !Active("Menu"));
		Assert.Contains("ad shown", Run("tap starsexit"));
		// After 5 frames the Menu is still up, after 7 the Shop is, so the switch comes in frame 6
		// or 7.
		Run("tap shop", "frames 5");
		Assert.True(Active("Menu") && !Active("Shop"));
		Run("frames 2");
		Assert.True(Active("Shop") && !Active("Menu"));
		Assert.Contains("ad shown", Run("tap shopexit", "frames 7"));
		Assert.True(Active("Menu") && !Active("Shop"));
	}

	[Fact]
	public void BackClosesShopThenLevelsThenStarsThenQuits()
	{
		Start();
		Run("tap shop", "frames 7");
		Assert.Contains("ad shown", Run("back", "frames 7"));
		Assert.True(Active("Menu") && !Active("Shop"));
		Run("tap play", "back");
		Assert.True(Active("Menu") && !Active("Levels"));
		Run("tap stars", "back");
		Assert.True(Active("Menu") && !Active("Stars"));
		// Back with no panel open quits.
		Assert.Contains("application quit", Run("back"));
	}

	[Fact]
	public void UnlockedLevelSpendsOneStarAndLoadsAfterTwoSeconds()
	{
		Start("stars=2 level=1");
		// The second tap must not spend again: stars go from 2 to 1, and the scene is still 1
		// after 58 frames and 2 after 61.
		string said = Run("tap play", "tap level1", "tap level1", "frames 58");
		Assert.Contains("more games hidden", said);
		Assert.True(Get<GUITexture>("Loading").enabled);
		Assert.False(Get<exSpriteFont>("Stars Counter").enabled);
		Assert.Equal(1, Application.loadedLevel);
		Run("frames 3");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(1, Stars);
	}

	[Fact]
	public void LockedLevelOrNoStarPlaysTheNoStarsSoundAndStays()
	{
		Start("stars=3 level=1");
		Assert.Contains("sound nostars", Run("tap play", "tap level2"));
		Assert.Equal(3, Stars);
		// Level 6 is open here but no star is left, so nothing loads.
		Start("stars=0 level=6");
		Assert.Contains("sound nostars", Run("tap play", "tap level6", "frames 61"));
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void FreshPlayerHasLevelOneOpen()
	{
		Start("stars=1");
		Run("tap play", "frames 1");
		Assert.Equal(1, Get<exSprite>("level1").index);
		Run("tap level1", "frames 61");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void LevelButtonsShowTheirFrameOnlyWhenUnlocked()
	{
		Start("level=3");
		Run("tap play", "frames 1");
		for (int n = 1; n <= 6; n++)
			Assert.Equal(n <= 3 ? n : 0, Get<exSprite>("level" + n).index);
	}

	[Fact]
	public void GearSpendsItsPriceAndTheNextLevelDrainsSlower()
	{
		Start("stars=41 level=1");
		Run("tap stars");
		// Tier t costs 4*t stars: 41-4=37, -8=29, -12=17, -16=1.
		for (int tier = 1, left = 41; tier <= 4; tier++)
		{
			Run("tap equipo" + tier);
			left -= 4 * tier;
			Assert.Equal(left, Stars);
			Assert.Equal(tier, PlayerPrefs.GetInt("equipo"));
		}
		Run("tap starsexit", "tap play", "tap level1", "frames 100");
		// With equipo 4 the bar is still at least 0.99 after 100 frames.
		Assert.InRange(Find("Life Bar").transform.localScale.x, 0.99f, 1);
	}

	[Fact]
	public void GearWithoutEnoughStarsSpendsNothing()
	{
		Start("stars=15 equipo=2");
		// By that price rule equipo4 costs 16, more than 15, so neither value changes.
		Assert.Contains("sound nostars", Run("tap stars", "tap equipo4"));
		Assert.Equal(15, Stars);
		Assert.Equal(2, PlayerPrefs.GetInt("equipo"));
	}

	[Fact]
	public void PurchaseNotMadeGivesTheButtonsBack()
	{
		Start();
		Run("tap shop", "frames 7");
		Assert.Contains("store asked for stars10", Run("tap compra10"));
		// A second tap while a request waits asks nothing. Answer 2 arrives next frame, adds no
		// stars and frees the buttons.
		Assert.DoesNotContain("store asked", Run("tap compra10"));
		Assert.Contains("store answered 2", Run("frames 1"));
		Assert.Equal(0, Stars);
		Assert.Contains("store asked for stars10", Run("tap compra10"));
	}

	[Fact]
	public void CompletedPurchaseAddsTheStarsAndGivesTheButtonsBack()
	{
		Start("stars=1");
		Run("tap shop", "frames 7");
		// Answer 1 completes the purchase: 1 + 50 = 51 stars.
		StoreControl.answer = 1;
		Run("tap compra50", "frames 1");
		Assert.Equal(51, Stars);
		Assert.Contains("store asked for stars10", Run("tap compra10"));
	}

	[Fact]
	public void RankShowsTheLeaderboardWithAnAd()
	{
		Start();
		string said = Run("tap rank");
		Assert.Contains("leaderboard shown", said);
		Assert.Contains("noi ad 1 shown", said);
	}

	[Fact]
	public void CounterShowsTheStarsAndCountdownTheTimeToTheNextFreeOne()
	{
		Start("stars=7");
		Assert.Equal("7", Get<exSpriteFont>("Stars Counter").text);
		Assert.Matches(@"^0[45]:[0-5]\d min$", Get<exSpriteFont>("Star Countdown").text);
	}

	[Fact]
	public void FreeStarsDueSinceTheLastRunAreAdded()
	{
		// Current time in milliseconds. nextStar is set 10 minutes 1 second ago, and the expected
		// 3 stars and 04:5x fit one star due then and one every five minutes after.
		long now = DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;
		Start("stars=0 nextStar=" + (now - 10 * 60 * 1000 - 1000));
		Assert.Equal(3, Stars);
		Assert.Matches(@"^04:5\d min$", Get<exSpriteFont>("Star Countdown").text);
	}

	[Fact]
	public void MenuCarsDriveAndLoop()
	{
		Start();
		Run("frames 30");
		// Both cars move toward negative z. After 280 more frames the first is back within -300 to
		// 0, so it looped.
		Assert.True(Find("Menu Car").transform.position.z < -20);
		Assert.True(Find("Menu Car 2").transform.position.z < -10);
		Run("frames 280");
		Assert.InRange(Find("Menu Car").transform.position.z, -300, 0);
	}
}
