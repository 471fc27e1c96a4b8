/*
 * Handles the player's trigger contacts. Objects tagged "destroy" are told to remove themselves,
 * and a hit with a "car" plays one of three random sound sets, lowers the patient's life and sets
 * the shared speed to -0.1.
 */
using UnityEngine;

public class OnCollision : MonoBehaviour {
	public AudioClip crash1;
	public AudioClip crash2;
	
	public AudioClip heySound;
	public AudioClip crazySound;
	
	public AudioClip dolor1;
	public AudioClip dolor2;
	public AudioClip dolor3;
	
	public AudioClip watchOutSound;

	public GameObject crashSoundGO;
	public GameObject crashSound2GO;
	public GameObject crashSound3GO;

	public void OnTriggerStay(Collider other) {
		// Fires on every physics step while the objects overlap, so Destruir can be sent more than
		// once before the object is gone.
		if(other.collider.tag == "destroy")
			other.collider.gameObject.SendMessageUpwards("Destruir");
	}

	public void OnTriggerEnter(Collider other) {
		if(other.collider.tag == "car")
		{
			other.collider.gameObject.SendMessage("FisicaYLuces");
			// The integer Random.Range excludes its maximum, so the pick is 0, 1 or 2.
			int soundToPlay = Random.Range(0, 3);
			if(soundToPlay == 0)
			{
				crashSoundGO.audio.PlayOneShot(crash1);
				crashSound2GO.audio.PlayOneShot(heySound);
				crashSound3GO.audio.PlayOneShot(dolor1);
				VidaEnfermo.decreaseLife();
			}
			else if(soundToPlay == 1)
			{
				crashSoundGO.audio.PlayOneShot(crash2);
				crashSound2GO.audio.PlayOneShot(crazySound);
				crashSound3GO.audio.PlayOneShot(dolor2);
				VidaEnfermo.decreaseLife();
			}
			else
			{
				crashSoundGO.audio.PlayOneShot(crash2);
				crashSound2GO.audio.PlayOneShot(watchOutSound);
				crashSound3GO.audio.PlayOneShot(dolor3);
				VidaEnfermo.decreaseLife();
			}

			// -0.1 is under the 0.1 threshold Player checks, so touching a rail after a crash
			// pushes the speed back up.
			TranslateA.speed = -0.1f;
		}
	}
}
