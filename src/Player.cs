/*
 * Moves the player car sideways, and with touch also forward and back, at a rate scaled by the
 * shared TranslateA.speed, then clamps it between four marker transforms. Hitting an x limit
 * counts as grinding the guard rail, which turns on the rail sound and side particles, raises
 * Velocimeter.frenandose and pushes a low speed back up. Leaving the rail turns all of that off
 * again.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
	public float speed = 6.0F;
	public Transform IzqXPos;
	public Transform DchXPos;
	public Transform ArribaPos;
	public Transform AbajoPos;
	
	private Vector3 moveDirection = Vector3.zero;
	private CharacterController controller;

	public GameObject guardaRailSoundGO;
	public GameObject guardaRailParticlesIZQ;
	public GameObject guardaRailParticlesDCH;
	public GameObject guardaRailParticlesIZQ2;
	public GameObject guardaRailParticlesDCH2;
	public bool ControlMovil;
	bool braking = false;
	float brakeStartSpeed;

	public void Start() 
	{
		controller = GetComponent<CharacterController>();
		guardaRailSoundGO.audio.volume = 0;
		guardaRailParticlesIZQ.particleEmitter.emit = false;
		guardaRailParticlesDCH.particleEmitter.emit = false;
		guardaRailParticlesIZQ2.particleEmitter.emit = false;
		guardaRailParticlesDCH2.particleEmitter.emit = false;
	}
	
	public void Update()
	{
		// With the keyboard the two negatives cancel, giving a shift of axis × deltaTime ×
		// TranslateA.speed × 4.5 / speed; for example 1 × 0.02 × 12 × 4.5 / 6 = 0.18 units.
		if(ControlMovil)
		{
			if(Input.touchCount > 0)
				if (Input.GetTouch(0).phase == TouchPhase.Moved)
				{	
					Vector2 delta = Input.GetTouch(0).deltaPosition;
					// A touch drag moves the car opposite to the finger and is divided by speed,
					// so a larger speed field steers more slowly; forward and back movement is a
					// further 4.5 times slower.
					transform.Translate(-(delta.x) * Time.deltaTime * (TranslateA.speed / speed), 0, -(delta.y) * Time.deltaTime * (TranslateA.speed / (speed * 4.5f)));
				}
		}
		else
			transform.position -= new Vector3(Input.GetAxis("Horizontal") * Time.deltaTime * -(TranslateA.speed * 4.5f) / speed, 0, 0);
		// The comparisons are strict, so a position lying exactly on a marker also counts as
		// outside and is clamped to the same value.
		if(!(transform.position.z > ArribaPos.position.z && transform.position.z < AbajoPos.position.z))
		{
			float newZ = Mathf.Clamp(transform.position.z, ArribaPos.position.z, AbajoPos.position.z);
			transform.position = new Vector3(transform.position.x, transform.position.y, newZ);
		}
		// Because of the strict test, resting exactly on an x limit keeps the rail effects
		// running.
		if(!(transform.position.x > IzqXPos.position.x && transform.position.x < DchXPos.position.x))
		{
			float newX = Mathf.Clamp(transform.position.x, IzqXPos.position.x, DchXPos.position.x);
			transform.position = new Vector3(newX, transform.position.y, transform.position.z); 

			guardaRailSoundGO.audio.volume = 1;
			// A clamped x below zero selects the DCH particle pair; any other value selects the
			// IZQ pair.
			if(newX < 0)
			{
				guardaRailParticlesDCH.particleEmitter.emit = true;
				guardaRailParticlesDCH2.particleEmitter.emit = true;
			}
			else
			{
				guardaRailParticlesIZQ.particleEmitter.emit = true;
				guardaRailParticlesIZQ2.particleEmitter.emit = true;
			}

			// The speed at first rail contact is kept in brakeStartSpeed, since braking stays set
			// until the car leaves the rail. The speed then rises by 15 per second until it has moved
			// 50 magnitude units from that value.
			if(TranslateA.speed < 0.1f)
			{
				Velocimeter.frenandose = true;
				if(!braking)
				{
					braking = true;
					brakeStartSpeed = TranslateA.speed;
				}
				if(Mathf.Abs(brakeStartSpeed) - Mathf.Abs(TranslateA.speed) < 50)
					TranslateA.speed += 15 * Time.deltaTime;
			}
		}
		else
		{
			// Clearing braking lets the next rail contact record a fresh start speed.
			braking = false;
			Velocimeter.frenandose = false;
			guardaRailSoundGO.audio.volume = 0;
			guardaRailParticlesDCH.particleEmitter.emit = false;
			guardaRailParticlesIZQ.particleEmitter.emit = false;
			guardaRailParticlesDCH2.particleEmitter.emit = false;
			guardaRailParticlesIZQ2.particleEmitter.emit = false;
		}
		controller.Move(moveDirection * Time.deltaTime);
	}
}
