/*
 * Drains a patient's life every frame, shows it as the x scale of its object, pulses a heart icon
 * with a beat sound, and triggers game over at zero. Start lowers the loss per frame by the stored
 * equipo and stores the instance statically so decreaseLife can apply a larger hit. NextLevel
 * stops the drain. At zero life this script activates the game-over object, slows time to 0.1 and
 * sends GameOver to TimerGO.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class VidaEnfermo : MonoBehaviour
{
    //variables relacionadas con el corazon en pantalla

    public AudioClip palpitacion;

    private float vidaEnfermo;

    public float perdidaDeVida;

    private float marcaVida;

    public GameObject corazon;

    public float tamanioCorazonMAX;

    public float tamanioCorazonMIN;

    private float rate;

    private float next;

    public GameObject GameOverGO;

    public Camera GuiCamera;

    public Camera Camara;

    public AudioClip radioPoli;

    public AudioClip noGasSound;

	public GameObject TimerGO;

	private bool enHospital = false;
	
    [System.NonSerialized]
    private static VidaEnfermo instance;

    public VidaEnfermo()
    {
    }

    public virtual void Start()
    {
        instance = this;
        // equipo 1 to 4 subtracts 0.04, 0.06, 0.08 or 0.1 from perdidaDeVida, and any other value
        // leaves it unchanged. Timer resets equipo to 0 after each level and after game over.
        int equipo = PlayerPrefs.GetInt("equipo");
        if (equipo == 1)
        {
            perdidaDeVida -= 0.04f;
        }
        else
        {
            if (equipo == 2)
            {
                perdidaDeVida -= 0.06f;
            }
            else
            {
                if (equipo == 3)
                {
                    perdidaDeVida -= 0.08f;
                }
                else
                {
                    if (equipo == 4)
                    {
                        perdidaDeVida -= 0.1f;
                    }
                }
            }
        }
        vidaEnfermo = 100;
        rate = 2;
        GameOverGO.SetActive(false);
    }

    public static void decreaseLife()
    {
        if (instance != null)
        {
            // One hit costs 200 frames' worth of loss: with perdidaDeVida 0.1 that is 20 life.
            instance.vidaEnfermo = instance.vidaEnfermo - instance.perdidaDeVida * 200;
        }
    }

    public virtual void Update()
    {
		if(!enHospital)
		{
	        // Loss is applied per frame without deltaTime, so at 60 frames per second and
	        // perdidaDeVida 0.1 life falls 6 per second.
	        vidaEnfermo -= perdidaDeVida;
	        // Life 100 maps to x scale 1, and at 50 the bar is half width.
	        marcaVida = vidaEnfermo / 100;
	        Vector3 escalaLocal = transform.localScale;
	        escalaLocal.x = marcaVida;
	        transform.localScale = escalaLocal;
	        if (Time.time > next)
	        {
	            next = Time.time + rate;
	            StartCoroutine_Auto(Palpita());
	        }
	        // The beat interval shrinks with life: at life 40 the next beat comes 2 seconds later,
	        // at full life 5.
	        rate = marcaVida * 5;
	        if (!(vidaEnfermo > 0))
	        {
	            // The activeSelf check makes the game-over sequence run once, since Update keeps
	            // running while life stays at or below zero.
	            if (!GameOverGO.activeSelf)
	            {
	                GameOverGO.SetActive(true);
	                GuiCamera.enabled = false;
	                Camara.audio.PlayOneShot(radioPoli);
	                Time.timeScale = 0.1f;
	                audio.Stop();
	                audio.PlayOneShot(noGasSound);
	                TimerGO.SendMessage("GameOver");
	            }
	        }
		}
    }

    public virtual IEnumerator Palpita()
    {
        corazon.transform.localScale = new Vector3(tamanioCorazonMAX, tamanioCorazonMAX, tamanioCorazonMAX);
        audio.Stop();
        audio.PlayOneShot(palpitacion);
        yield return new WaitForSeconds(0.25f);
        corazon.transform.localScale = new Vector3(tamanioCorazonMIN, tamanioCorazonMIN, tamanioCorazonMIN);
    }

    public virtual void NextLevel()
    {
    	enHospital = true;
    }

    public virtual void Main()
    {
    }
}
