using System;
using UnityEngine;

/// <summary>
/// The player's stars, kept in PlayerPrefs, and their counter, an exSpriteFont on this object. A free
/// star comes every five minutes of real time; the time of the next one is saved, so it runs on
/// between sessions.
/// </summary>
public class Collector : MonoBehaviour
{
	private const long freeStarMillis = 5 * 60 * 1000;
	private static Collector instance;
	private exSpriteFont starsFont;

	public void Awake()
	{
		instance = this;
		starsFont = (exSpriteFont)GetComponent(typeof(exSpriteFont));
	}

	public void Update()
	{
		GetTimeRemain();
		starsFont.text = PlayerPrefs.GetInt("stars").ToString();
	}

	public static void Show()
	{
		if(instance)
			instance.starsFont.enabled = true;
	}

	public static void Hide()
	{
		if(instance)
			instance.starsFont.enabled = false;
	}

	/// <summary>
	/// Takes n stars and says true, or takes none and says false when there are fewer.
	/// </summary>
	public static bool Spend(int n)
	{
		int stars = PlayerPrefs.GetInt("stars");
		if(stars < n)
			return false;
		PlayerPrefs.SetInt("stars", stars - n);
		return true;
	}

	public static void Add(int n)
	{
		PlayerPrefs.SetInt("stars", PlayerPrefs.GetInt("stars") + n);
	}

	/// <summary>
	/// Milliseconds to the next free star. Stars whose time has passed are added first, one for each
	/// five minutes.
	/// </summary>
	public static long GetTimeRemain()
	{
		long now = DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;
		long next = long.Parse(PlayerPrefs.GetString("nextStar", (now + freeStarMillis).ToString()));
		if(next <= now)
		{
			long due = (now - next) / freeStarMillis + 1;
			Add((int)due);
			next += due * freeStarMillis;
		}
		PlayerPrefs.SetString("nextStar", next.ToString());
		return next - now;
	}
}
