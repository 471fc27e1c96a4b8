/*
 * Each test plays a level through the Play base. Level resets static state, saves the test's
 * key=value pairs, taps into level n and runs 62 frames until that scene is loaded. Run then feeds
 * commands such as mouse down, axis, tilt, touch, frames and send, and returns only the lines
 * printed meanwhile. The checks read objects found by name, the static TranslateA.speed,
 * PlayerPrefs, Time.timeScale and those lines. Until steps one frame at a time, for at most 600
 * frames, and fails if the condition never holds.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
	/// <summary>
	/// Looks the object up on every access, so it stays current after reloads.
	/// </summary>
	static Transform Player { get { return Find("Player").transform; } }

	/// <summary>
	/// Life is the x scale of the Life Bar, so a lost share of life shows as a smaller number.
	/// </summary>
	static float Life { get { return Find("Life Bar").transform.localScale.x; } }

	[Fact]
	public void MouseHeldSpeedsUpAndReleasedSlowsDown()
	{
		Level(1, "stars=1");
		float hospital = Find("Hospital").transform.position.z;
		Run("mouse down", "frames 60");
		// Speed is negative while driving. Below -9 counts as fast, and after release it must rise
		// at least 5, toward zero.
		float fast = TranslateA.speed;
		Assert.True(fast < -9);
		Assert.True(Find("Hospital").transform.position.z > hospital + 5);
		Assert.True(Get<Renderer>("Road").material.mainTextureOffset.y > 0);
		Assert.NotEqual(0, Find("Wheel L").transform.localEulerAngles.x);
		float needle = Find("Speedometer").transform.localEulerAngles.y;
		Assert.True(needle > 100);
		Assert.Equal("center", Get<Animation>("Steering Wheel").playing);
		Run("mouse up", "frames 30");
		Assert.True(TranslateA.speed > fast + 5);
		Assert.True(Find("Speedometer").transform.localEulerAngles.y < needle);
	}

	[Fact]
	public void KeysAndTiltTurnTheWheelAndKeysOrTouchSteerTheCar()
	{
		Level(1, "stars=1");
		Run("mouse down", "frames 60", "axis -1", "frames 5");
		Assert.True(Player.position.x > 0);
		Assert.Equal("left", Get<Animation>("Steering Wheel").playing);
		Run("axis 0", "tilt 0.5", "frames 1");
		Assert.Equal("right", Get<Animation>("Steering Wheel").playing);
		// Restarts with mobile set, so the touch command steers instead of the axis. The player
		// must keep z at -3.
		Level(1, "stars=1", true);
		Run("mouse down", "frames 60", "touch 20 -500", "frames 5");
		Assert.True(Player.position.x > 0);
		Assert.Equal(-3, Player.position.z);
	}

	[Fact]
	public void RailsHoldTheCarWithSoundSparksOnThatSideAndLessSpeed()
	{
		Level(1, "stars=1");
		Run("mouse down", "frames 60", "axis 1", "frames 60");
		Assert.Equal(-6, Player.position.x);
		Assert.Equal(1, Find("Rail Sound").audio.volume);
		Assert.True(Find("Sparks DCH").particleEmitter.emit && Find("Sparks DCH 2").particleEmitter.emit);
		Assert.False(Find("Sparks IZQ").particleEmitter.emit);
		Assert.True(TranslateA.speed > -10);
		// After axis 1 the rail stops the car at x -6. Put at 7, it is pulled back to 6 in one
		// frame, so x stays within -6 to 6.
		Player.position = new Vector3(7, 0, 0);
		Run("frames 1");
		Assert.Equal(6, Player.position.x);
		Assert.True(Find("Sparks IZQ").particleEmitter.emit && Find("Sparks IZQ 2").particleEmitter.emit);
	}

	[Fact]
	public void TrafficSetsSpawnPassThePlayerAndAreRemoved()
	{
		Level(1, "stars=1");
		Run("mouse down", "frames 250");
		GameObject[] cars = GameObject.FindGameObjectsWithTag("car");
		// Play seeds Random with 1, so the count of 6 cars after 250 frames repeats from run to
		// run.
		Assert.Equal(6, cars.Length);
		Assert.Contains(cars, car => car.GetComponent<TranslateCar>().inverso);
		Run("frames 300");
		// Assert.False on a GameObject uses Object's implicit bool, which is false once the car is
		// destroyed.
		Assert.All(cars, car => Assert.False(car));
	}

	[Fact]
	public void HittingACarCostsLifeResetsSpeedAndLightsAndShakesIt()
	{
		Level(1, "stars=1");
		Run("mouse down", "frames 60");
		GameObject car = GameObject.FindGameObjectWithTag("car");
		GameObject nitro = Find("Nitro");
		float life = Life;
		// Putting the car and the Nitro on the player makes the hit happen in the next frame.
		car.transform.position = Player.position;
		nitro.transform.position = Player.position;
		string said = Run("frames 1");
		Assert.Contains(" on Crash Sound", said);
		Assert.Contains(" on Voice Sound", said);
		Assert.Contains(" on Patient Sound", said);
		// With no saved equipo, one hit costs between 0.22 and 0.23 of the bar.
		Assert.InRange(life - Life, 0.22f, 0.23f);
		Assert.True(TranslateA.speed > -1);
		Assert.True(car.GetComponent<TranslateCar>().luz1.light.enabled);
		Assert.NotEqual(0, car.transform.localRotation.x);
		Run("frames 16");
		Assert.False(car.GetComponent<TranslateCar>().luz2.light.enabled);
		Assert.False(nitro);
	}

	[Fact]
	public void EveryCrashSoundSetCostsLife()
	{
		Level(1, "stars=1 equipo=4");
		GameObject car = GameObject.FindGameObjectWithTag("car");
		HashSet<string> voices = new HashSet<string>();
		// With the seed fixed, 20 hits must show each voice sound at least once and cost more than
		// 0.015 each with equipo=4.
		for (int i = 0; i < 20; i++)
		{
			float life = Life;
			car.transform.position = Player.position;
			// Groups[1].Value is the empty string when no voice line matched, and that string
			// would then fail the check on the set below.
			voices.Add(Regex.Match(Run("frames 1"), "sound (\\w+) on Voice Sound").Groups[1].Value);
			Assert.True(Life < life - 0.015f);
			// Parks the car far behind for a frame, so each pass of the loop starts with the car
			// apart from the player.
			car.transform.position = new Vector3(0, 0, -100);
			Run("frames 1");
		}
		Assert.Equal(new[] { "crazy", "hey", "watchout" }, voices.OrderBy(v => v));
	}

	[Fact]
	public void LifeDrainsTheHeartSpeedsUpAndGameOverSubmitsTheStoredPoints()
	{
		Level(1, "stars=1 puntos=400 equipo=1");
		// Counts heartbeat lines in two 300-frame windows, 600 frames apart, to show that the beat
		// quickens as life drains.
		int early = Regex.Matches(Run("frames 300"), "heartbeat").Count;
		Run("frames 600");
		int late = Regex.Matches(Run("frames 300"), "heartbeat").Count;
		Assert.True(late > early);
		// Until returns the lines of every frame up to GameOver, so the radio and score checks
		// cover that whole stretch.
		string said = Until(() => Find("GameOver").activeSelf);
		Assert.Equal(0.1f, Time.timeScale);
		Assert.Contains("sound policeradio", said);
		Assert.Contains("score 400 submitted", said);
		Run("frames 220");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(0, PlayerPrefs.GetInt("equipo"));
		// Output holds everything since Start, so this proves the double ad appears once, at the
		// first menu and not again on return.
		Assert.Single(Regex.Matches(Output, "double ad 1 shown"));
	}

	[Fact]
	public void ReachingTheHospitalSavesTheNextLevelAndLoadsIt()
	{
		Level(1, "stars=1 equipo=3");
		Run("mouse down", "frames 300");
		Assert.InRange(Find("Progress Bar").transform.localScale.x, 0.5f, 0.9f);
		string said = Until(() => Find("NextLevel").activeSelf);
		Assert.Equal(0.1f, Time.timeScale);
		// The pattern only allows 00 minutes, so the level took under a minute.
		Assert.Matches(@"^00:\d\d min$", Get<GUIText>("Timer").text);
		Assert.Contains("score 200 submitted", said);
		Assert.Equal(2, PlayerPrefs.GetInt("level"));
		Assert.Equal(0, PlayerPrefs.GetInt("equipo"));
		float life = Life;
		Run("frames 10");
		// Once NextLevel shows, life no longer drains.
		Assert.Equal(life, Life);
		Run("frames 210");
		// Level n is scene n+1 (menu is 1), so 3 is level 2.
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void FinishingLevelSixReturnsToTheMenu()
	{
		Level(6, "stars=1 level=6");
		// Sends NextLevel to the Timer directly instead of driving to the end. After the last
		// level the game returns to the menu, leaves level at 6 and stores 700 puntos.
		Run("frames 60", "send Timer NextLevel", "frames 22");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(6, PlayerPrefs.GetInt("level"));
		Assert.Equal(700, PlayerPrefs.GetInt("puntos"));
	}

	[Fact]
	public void PoliceClosesInSirensNearCarsAndBulletTimeSlowsTime()
	{
		Level(1, "stars=1");
		float z = Find("Police").transform.position.z;
		Run("frames 2");
		Assert.True(z - Find("Police").transform.position.z > 4);
		Assert.True(Find("Police Lights").activeSelf);
		Run("frames 240");
		foreach (GameObject car in GameObject.FindGameObjectsWithTag("car"))
			car.transform.position = new Vector3(0, 0, -5000);
		Run("frames 1");
		Assert.False(Find("Police Lights").activeSelf);
		Assert.Equal(0, Find("Police").audio.volume);
		GameObject.FindGameObjectWithTag("car").transform.position = Find("Police").transform.position;
		Run("frames 1");
		Assert.True(Find("Police Lights").activeSelf);
		// TiempoBala sets timeScale to 0.3 and shows the Blur. After 105 frames both are undone.
		string said = Run("send Police TiempoBala", "frames 1");
		Assert.Equal(0.3f, Time.timeScale);
		Assert.True(Find("Blur").activeSelf);
		Assert.Contains("sound bulletstart on Bullet Sound", said);
		Assert.Contains("sound bulletend", Run("frames 105"));
		Assert.Equal(1, Time.timeScale);
		Assert.False(Find("Blur").activeSelf);
	}

	[Fact]
	public void StormsBringThunderThenRainAndFogThenClearAndAgain()
	{
		Level(1, "stars=1");
		// The storm cycle: thunder light for a moment, then rain, splash and fog rising, then the
		// rain stops, fog thins and thunder comes again.
		Until(() => Find("Thunder Light").light.enabled);
		Run("frames 16");
		Assert.False(Find("Thunder Light").light.enabled);
		Assert.True(Find("Rain Drops").particleEmitter.emit && Find("Splash").particleEmitter.emit);
		Assert.Equal(0.8f, Find("Rain Drops").audio.volume);
		Run("frames 30");
		Assert.True(RenderSettings.fogDensity > 0.02f);
		Until(() => !Find("Rain Drops").particleEmitter.emit);
		float fog = RenderSettings.fogDensity;
		Run("frames 30");
		Assert.True(RenderSettings.fogDensity < fog);
		Until(() => Find("Thunder Light").light.enabled);
	}
}
