/*
 * Runs an endless weather cycle: WaitRain waits a random pause, then Rain flashes the thunder
 * light, runs rain particles and sound for a random span, and calls PrepareNextRain to start the
 * next wait. The static rainFog flag flips at the start and end of each shower. While the flag is
 * set, Update eases fog density toward fogMAX, and otherwise back to the scene's starting density.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RainManager : MonoBehaviour {
	public int rainMIN;
	public int rainMAX;
	public int nextRainMIN;
	public int nextRainMAX;
	public float thunderTime;
	public float volumenRainSound;

	public AudioClip thunderSound;
	public GameObject thunderLight;
	public GameObject FX_Rain;
	public GameObject FX_Split;

	private float fogInit;
	public static bool rainFog =  false;
	public float fogMAX;
	public float timeChangeFog;

	/// <summary>
	/// Awake turns every effect off before any Start runs, so nothing shows before the first
	/// shower.
	/// </summary>
	public void Awake () {
		thunderLight.light.enabled = false;
		FX_Rain.audio.volume = 0;
		FX_Rain.particleEmitter.emit = false;
		FX_Split.particleEmitter.emit = false;
	}

	// Use this for initialization
	public void Start () {
		fogInit = RenderSettings.fogDensity;
		StartCoroutine(WaitRain());
	}

	public IEnumerator WaitRain()
	{
		// The integer Random.Range excludes its maximum, so 5 and 10 give a wait of 5 to 9 whole
		// seconds.
		yield return new WaitForSeconds(UnityEngine.Random.Range(nextRainMIN, nextRainMAX));
		StartCoroutine(Rain());
	}

	public IEnumerator Rain()
	{
		rainFog = !rainFog;
		audio.PlayOneShot(thunderSound);
		thunderLight.light.enabled = true;
		yield return new WaitForSeconds(thunderTime);
		thunderLight.light.enabled = false;
		FX_Rain.particleEmitter.emit = true;
		FX_Split.particleEmitter.emit = true;
		FX_Rain.audio.volume = volumenRainSound;
		yield return new WaitForSeconds(UnityEngine.Random.Range(rainMIN, rainMAX));
		FX_Rain.particleEmitter.emit = false;
		FX_Split.particleEmitter.emit = false;
		FX_Rain.audio.volume = 0;
		rainFog = !rainFog;
		PrepareNextRain();
	}
	
	public void PrepareNextRain()
	{// llamar a una funcion al final de la función para preparar la siguiente lluvia
		StartCoroutine(WaitRain());
	}

	// Update is called once per frame
	public void Update () {
		if(rainFog)
			RenderSettings.fogDensity = Mathf.Lerp(RenderSettings.fogDensity, fogMAX, timeChangeFog * Time.deltaTime);
		else
		{
			RenderSettings.fogDensity = Mathf.Lerp(RenderSettings.fogDensity, fogInit, timeChangeFog * Time.deltaTime);
			// Lerp from 0 gives volume × t, so with t = timeChangeFog × deltaTime = 0.01 the
			// volume drops to a hundredth in one frame.
			FX_Rain.audio.volume = Mathf.Lerp(0, FX_Rain.audio.volume, timeChangeFog * Time.deltaTime);
		}
	}
}
