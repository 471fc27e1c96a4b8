/*
 * Moves the police car relative to the player, publishes the gap in the static distance, and runs
 * a slow-motion effect. Update uses 2.5 times its speed when the car is farther than distanceMAX
 * or while TiempoBala is active, and its plain speed otherwise.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class TranslatePolice : MonoBehaviour
{
    public float speed;

    private GameObject Player;

    private bool bulletTime = false;

    public float distanceMAX;

    [System.NonSerialized]
    public static float distance;

    public GameObject bulletSoundGO;

    public AudioClip bulletStartSound;

    public AudioClip bulletEndSound;

    public AudioClip dolorSound;

    public GameObject blurGO;

    public virtual void Start()
    {
        speed *= 3;
        this.Player = GameObject.FindGameObjectWithTag("Player");
        blurGO.SetActive(false);
    }

    public virtual void Update()
    {
        // distance is static, so every instance writes the same value and the last Update to run
        // sets it.
        distance = Vector3.Distance(this.Player.transform.position, transform.position);
        if (distance > distanceMAX || bulletTime)
        {
            // With an inspector speed of 20 (60 after Start) and TranslateA.speed -60, the fast
            // factor is -150 + 60 = -90 and the normal one is 0.
            transform.Translate(-Vector3.forward * Time.deltaTime * (-speed * 2.5f - TranslateA.speed));
        }
        else
        {
            transform.Translate(-Vector3.forward * Time.deltaTime * (-speed - TranslateA.speed));
        }
    }

    public virtual IEnumerator TiempoBala()
    {
        // Calls made while the effect runs do nothing, so overlapping triggers cannot restore
        // timeScale early.
        if (bulletTime == false)
        {
            bulletTime = true;
            Time.timeScale = 0.3f;
            bulletSoundGO.audio.PlayOneShot(bulletStartSound);
            blurGO.SetActive(true);
            // Waits count scaled time, so at timeScale 0.3 these 0.1 and 0.9 waits last about 0.33
            // and 3 real seconds.
            yield return new WaitForSeconds(0.1f);
            bulletSoundGO.audio.PlayOneShot(dolorSound);
            yield return new WaitForSeconds(0.9f);
            Time.timeScale = 1;
            bulletSoundGO.audio.PlayOneShot(bulletEndSound);
            blurGO.SetActive(false);
            bulletTime = false;
        }
    }

    public virtual void Main()
    {
    }
}
