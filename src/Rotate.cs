/*
 * Spins a wheel about x at TranslateA.speed × −100 degrees per second, and anything else about y
 * at 90 degrees per second; Destruir removes the object.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {
	public bool wheel;

	public Rotate()
	{
		wheel = true;
	}

	// Update is called once per frame
	public void Update () {
		if(wheel)
			transform.Rotate(Vector3.right * TranslateA.speed * -100 * Time.deltaTime);
		else
			transform.Rotate(Vector3.up * 90 * Time.deltaTime);
	}

	public void Destruir () {
		Destroy(gameObject);
	}
}
