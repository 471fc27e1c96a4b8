/*
 * Writes Collector's remaining time, given in milliseconds, to a sprite font; integer division
 * turns 125000 into 125 s, then 2 min 5 s, shown as "02:05 min".
 */
using UnityEngine;

public class TimeControl : MonoBehaviour
{
	private exSpriteFont scoreFont;
	private long seconds;
	private long minutes;
	private long secondsInMinute;
	
	public void Start () 
	{
		scoreFont = (exSpriteFont)GetComponent(typeof(exSpriteFont));
	}
	
	public void Update () 
	{
		seconds = Collector.GetTimeRemain() / 1000;
		minutes = seconds / 60;
		
		secondsInMinute = seconds - (minutes * 60);
		if(secondsInMinute < 10)
			scoreFont.text = "0" + minutes + ":0" + secondsInMinute + " min";
		else
			scoreFont.text = "0" + minutes + ":" + secondsInMinute + " min";
	}
}
