/*
 * Shrinks this object's x scale to the share of the starting player-to-hospital distance that is
 * left, and ends the level once that distance is 25 units or less.
 */
using UnityEngine;

public class NitroManager : MonoBehaviour {
	public AudioClip collectBidonSound;

	private float distanceRatio;
	public GameObject Player;
	public GameObject Hospital;
	private float distanceMAX;
	public AudioClip noGasSound;
	public Camera Camara;

	public GameObject TimerGO;
	public GameObject NextLevelGO;
	public GameObject VidaEnfermoGO;
	public GameObject GUICamara;
	
	public void Start () {
		Time.timeScale = 1;
		distanceMAX = Vector3.Distance(Player.transform.position, Hospital.transform.position);
		NextLevelGO.SetActive(false);
	}
	
	// Update is called once per frame
	public void Update () {
		// The ratio is 1 at start; for example, 50 units left of a starting 200 gives an x scale
		// of 0.25.
		distanceRatio = Vector3.Distance(Player.transform.position, Hospital.transform.position) / distanceMAX;

		transform.localScale = new Vector3(distanceRatio, transform.localScale.y, transform.localScale.z);
		
		// At 25 or below, time slows to a tenth and the next-level object shows. Destroy(this)
		// then removes only this component, so the ending runs once.
		if(!(distanceRatio * distanceMAX > 25))
		{
			Time.timeScale = 0.1f;
			audio.Stop();
			audio.PlayOneShot(noGasSound);
			NextLevelGO.SetActive(true);
			TimerGO.SendMessage("NextLevel");
			VidaEnfermoGO.SendMessage("NextLevel");
			Destroy(this);
		}
	}
}
