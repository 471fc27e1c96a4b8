/*
 * Runs the main menu scene by switching four panel objects (Menu, Stars, Shop, Levels) on and off,
 * with button presses reaching OnButton keyed by their id string and Escape stepping back toward
 * Menu and then quitting. Level buttons check the highest level saved under the PlayerPrefs key
 * "level", spend one unit through Collector and load the matching scene after a two-second pause.
 * Purchases go through StoreControl with PurchaseSuccess as the callback, which credits the amount
 * OnButton stored. An interstitial ad is shown whenever a panel is closed back to Menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))] 
public class MenuControl : MonoBehaviour
{
	public Camera cam;
	public AudioClip touchSound;
	public AudioClip noStarsSound;
	public GameObject Menu;
	public GameObject Stars;
	public GameObject Shop;
	public GameObject Levels;
	/// <summary>
	/// Gold amount of the pending purchase, set by the "compra" button and read later when
	/// PurchaseSuccess reports the result.
	/// </summary>
	private int amount;
	private RaycastHit hit;
	/// <summary>
	/// Set once a level launch begins, so other level buttons are ignored during the two-second
	/// wait before the scene loads.
	/// </summary>
	private bool play = false;
	public GUITexture GUITextureLoading;
	/// <summary>
	/// Highest playable level, read once in Start; level button N works only when this is at least
	/// N.
	/// </summary>
	private int levelLast;
	/// <summary>
	/// Static, so it keeps its value when the menu scene is loaded again in the same run, and the
	/// opening double ad plays only on the first visit.
	/// </summary>
	private static bool firstAd = false;

	public void Start()
	{
		// NitroManager leaves time at 0.1 when a level ends, and the time scale carries across
		// scene loads, so the menu restores normal speed.
		Time.timeScale = 1;
		GUITextureLoading.enabled = false;
		Menu.SetActive(true);
		Stars.SetActive(false);
		Shop.SetActive(false);
		Levels.SetActive(false);

		Collector.Show();
		HeyZapControl.Show();
		MoreGames.Show();

		if(!firstAd) // para poner el primer video al principio
		{
			firstAd = true;
			InterstitialControl.ShowDoubleAd(1);
		}

		// A player who never finished a level has no saved "level": level 1 is open to them.
		levelLast = PlayerPrefs.GetInt("level", 1);
	}
	
	public void Update () 
	{
		// Panels are checked in the order Shop, Levels, Stars, Menu, and the first open one found
		// is closed; the game quits only from Menu.
		if(Input.GetKeyDown(KeyCode.Escape))
			if(Shop.activeSelf)
			{
				StartCoroutine(DesactivaShop());
				InterstitialControl.ShowAd();
			}
			else if(Levels.activeSelf)
			{
				Menu.SetActive(true);
				Stars.SetActive(false);
				Shop.SetActive(false);
				Levels.SetActive(false);
				InterstitialControl.ShowAd();
			}
			else if(Stars.activeSelf)
			{
				Menu.SetActive(true);
				Stars.SetActive(false);
				Shop.SetActive(false);
				Levels.SetActive(false);
				InterstitialControl.ShowAd();
			}
			else if(Menu.activeSelf)	
				Application.Quit();	
	}

	/// <summary>
	/// An iterator whose body runs only as its caller steps it, for example through StartCoroutine,
	/// which the WaitForSeconds pauses need. The id checks are separate ifs, so an unknown id does
	/// nothing.
	/// </summary>
	public IEnumerator OnButton(OnMouseEvents button) 
	{
		GoldInfo info = null;
		if(button.id.Equals("play"))
		{
			AudioSource.PlayClipAtPoint(touchSound, Vector3.zero);
			Menu.SetActive(false);
			Stars.SetActive(false);
			Shop.SetActive(false);
			Levels.SetActive(true);
		}
		// Level N needs levelLast of at least N and one unit from Collector.Spend, and
		// noStarsSound plays if either fails. The scene loaded is N + 1, so level1 opens scene 2
		// and level6 opens scene 7.
		if(button.id.Equals("level1") && !play)
		{
			if(levelLast < 1)
				AudioSource.PlayClipAtPoint(noStarsSound, Vector3.zero);
			else
				if(Collector.Spend(1))
				{
					// Set before the wait so that a second tap within the next two seconds cannot
					// spend again or start a second load.
					play = true;
					AudioSource.PlayClipAtPoint(touchSound, Vector3.zero);
					GUITextureLoading.enabled = true;
					Collector.Hide();
					HeyZapControl.Hide();
					MoreGames.Hide();
					yield return new WaitForSeconds(2);
					Application.LoadLevel(2);
				}
				else
					AudioSource.PlayClipAtPoint(noStarsSound, Vector3.zero);
		}
		if(button.id.Equals("level2") && !play)
		{
			if(levelLast < 2)
				AudioSource.PlayClipAtPoint(noStarsSound, Vector3.zero);
			else
				if(Collector.Spend(1))
				{
					play = true;
					AudioSource.PlayClipAtPoint(touchSound, Vector3.zero);
					GUITextureLoading.enabled = true;
					Collector.Hide();
					HeyZapControl.Hide();
					MoreGames.Hide();
					yield return new WaitForSeconds(2);
					Application.LoadLevel(3);
				}
				else
					AudioSource.PlayClipAtPoint(noStarsSound, Vector3.zero);
		}
		if(button.id.Equals("level3") && !play)
		{
			if(levelLast < 3)
				AudioSource.PlayClipAtPoint(noStarsSound, Vector3.zero);
			else
				if(Collector.Spend(1))
				{
					play = true;
					AudioSource.PlayClipAtPoint(touchSound, Vector3.zero);
					GUITextureLoading.enabled = true;
					Collector.Hide();
					HeyZapControl.Hide();
					MoreGames.Hide();
					yield return new WaitForSeconds(2);
					Application.LoadLevel(4);
				}
				else
					AudioSource.PlayClipAtPoint(noStarsSound, Vector3.zero);
		}
		if(button.id.Equals("level4") && !play)
		{
			if(levelLast < 4)
				AudioSource.PlayClipAtPoint(noStarsSound, Vector3.zero);
			else
				if(Collector.Spend(1))
				{
					play = true;
					AudioSource.PlayClipAtPoint(touchSound, Vector3.zero);
					GUITextureLoading.enabled = true;
					Collector.Hide();
					HeyZapControl.Hide();
					MoreGames.Hide();
					yield return new WaitForSeconds(2);
					Application.LoadLevel(5);
				}
				else
					AudioSource.PlayClipAtPoint(noStarsSound, Vector3.zero);
		}
		if(button.id.Equals("level5") && !play)
		{
			if(levelLast < 5)
				AudioSource.PlayClipAtPoint(noStarsSound, Vector3.zero);
			else
				if(Collector.Spend(1))
				{
					play = true;
					AudioSource.PlayClipAtPoint(touchSound, Vector3.zero);
					GUITextureLoading.enabled = true;
					Collector.Hide();
					HeyZapControl.Hide();
					MoreGames.Hide();
					yield return new WaitForSeconds(2);
					Application.LoadLevel(6);
				}
				else
					AudioSource.PlayClipAtPoint(noStarsSound, Vector3.zero);
		}
		if(button.id.Equals("level6") && !play)
		{
			if(levelLast < 6)
				AudioSource.PlayClipAtPoint(noStarsSound, Vector3.zero);
			else
				if(Collector.Spend(1))
				{
					play = true;
					AudioSource.PlayClipAtPoint(touchSound, Vector3.zero);
					GUITextureLoading.enabled = true;
					Collector.Hide();
					HeyZapControl.Hide();
					MoreGames.Hide();
					yield return new WaitForSeconds(2);
					Application.LoadLevel(7);
				}
				else
					AudioSource.PlayClipAtPoint(noStarsSound, Vector3.zero);
		}
		// Equipment N costs 4 × N (4, 8, 12, 16) and saves N under "equipo"; a failed spend leaves
		// the saved value as it was.
		if(button.id.Equals("equipo1"))
			if(Collector.Spend(4))
			{
				AudioSource.PlayClipAtPoint(touchSound, Vector3.zero);
				PlayerPrefs.SetInt("equipo", 1);
			}
			else
				AudioSource.PlayClipAtPoint(noStarsSound, Vector3.zero);
		if(button.id.Equals("equipo2"))
			if(Collector.Spend(8))
			{
				AudioSource.PlayClipAtPoint(touchSound, Vector3.zero);
				PlayerPrefs.SetInt("equipo", 2);
			}
			else
				AudioSource.PlayClipAtPoint(noStarsSound, Vector3.zero);
		if(button.id.Equals("equipo3"))
			if(Collector.Spend(12))
			{
				AudioSource.PlayClipAtPoint(touchSound, Vector3.zero);
				PlayerPrefs.SetInt("equipo", 3);
			}
			else
				AudioSource.PlayClipAtPoint(noStarsSound, Vector3.zero);
		if(button.id.Equals("equipo4"))
			if(Collector.Spend(16))
			{
				AudioSource.PlayClipAtPoint(touchSound, Vector3.zero);
				PlayerPrefs.SetInt("equipo", 4);
			}
			else
				AudioSource.PlayClipAtPoint(noStarsSound, Vector3.zero);
		if(button.id.Equals("rank"))
		{
			AudioSource.PlayClipAtPoint(touchSound, Vector3.zero);
			HeyzapLib.showLeaderboards();
			InterstitialControl.ShowNoiAd(1);
		}
		if(button.id.Equals("shop"))
		{
			AudioSource.PlayClipAtPoint(touchSound, Vector3.zero);
			StartCoroutine(ActivaShop());
		}
		if(button.id.Equals("shopexit"))
		{
			AudioSource.PlayClipAtPoint(touchSound, Vector3.zero);
			StartCoroutine(DesactivaShop());
			InterstitialControl.ShowAd();
		}
		if(button.id.Equals("stars"))
		{
			AudioSource.PlayClipAtPoint(touchSound, Vector3.zero);
			Menu.SetActive(false);
			Stars.SetActive(true);
			Shop.SetActive(false);
			Levels.SetActive(false);
		}
		if(button.id.Equals("starsexit"))
		{
			AudioSource.PlayClipAtPoint(touchSound, Vector3.zero);
			Menu.SetActive(true);
			Stars.SetActive(false);
			Shop.SetActive(false);
			Levels.SetActive(false);
			InterstitialControl.ShowAd();
		}
		if(button.id.Equals("levelexit"))
		{
			AudioSource.PlayClipAtPoint(touchSound, Vector3.zero);
			Menu.SetActive(true);
			Stars.SetActive(false);
			Shop.SetActive(false);
			Levels.SetActive(false);
			InterstitialControl.ShowAd();
		}
		if(button.id.Equals("coche1"))
		{
			AudioSource.PlayClipAtPoint(touchSound, Vector3.zero);
			print("COCHE1");
		}
		if(button.id.Equals("compra"))
		{
			// The GoldInfo holding the pack's amount and product name is looked for on the
			// button's parent first, then on the button itself.
			info = (GoldInfo)button.transform.parent.GetComponent(typeof(GoldInfo));
			if(info == null)
				info = (GoldInfo)button.GetComponent(typeof(GoldInfo));
			amount = info.amount;
			// Buttons stay disabled until PurchaseSuccess broadcasts EnableButtons; amount is kept
			// in a field because the store answers later through that callback.
			BroadcastMessage("DisableButtons", SendMessageOptions.DontRequireReceiver);
			StoreControl.Purchase(info.productName, PurchaseSuccess);
		}
	}
	
	/// <summary>
	/// The store reports 1 for a completed purchase and 2 for one not made. Both re-enable the
	/// buttons.
	/// </summary>
	public void PurchaseSuccess(int state) {  // 1 exitosa, 2 no realizada
		// Only state 1 credits the stored amount; a state other than 1 or 2 leaves the buttons
		// disabled.
		if(state == 1)
			Collector.Add(amount);
		if(state == 1 || state == 2)
			BroadcastMessage("EnableButtons", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Both shop coroutines wait 0.2 seconds before switching panels; neither touches Stars.
	/// </summary>
	public IEnumerator ActivaShop()
	{
		yield return new WaitForSeconds(0.2f);
		Menu.SetActive(false);
		Shop.SetActive(true);
		Levels.SetActive(false);
	}

	public IEnumerator DesactivaShop()
	{
		yield return new WaitForSeconds(0.2f);
		Menu.SetActive(true);
		Shop.SetActive(false);
		Levels.SetActive(false);
	}
}
