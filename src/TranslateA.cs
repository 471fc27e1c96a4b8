/*
 * Drives the player's speed and moves its own object by it. speed is static and goes negative as
 * the car speeds up. TranslateCar, TranslateCarMenu, TranslateNitro, TranslatePolice and
 * Velocimeter read it every frame.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TranslateA : MonoBehaviour
{
    [System.NonSerialized]
    public static float speed;

    private bool braking;

    private float brakeStartSpeed;

    private int aceleracion;

    private int freno;

    private int speedMaxima;

    public bool forwardOrRight;

    public TranslateA()
    {
        aceleracion = 5;
        freno = 15;
        speedMaxima = 101;
    }

    public virtual void Update()
    {
        // While the mouse button is up, braking adds freno per second until speed has recovered 50
        // from where braking began. Starting at -80, braking stops taking effect near -30.
        if (!(Input.GetMouseButton(0)) && speed < 0.1f)
        {
            if (!braking)
            {
                braking = true;
                brakeStartSpeed = speed;
            }
            if (Mathf.Abs(brakeStartSpeed) - Mathf.Abs(speed) < 50)
            {
                speed += freno * Time.deltaTime;
            }
        }
        else
        {
            braking = false;
        }
        // Acceleration runs every frame, even during braking, so braking nets 10 per second and
        // speed settles at -101.
        if (speed > -speedMaxima)
        {
            speed -= aceleracion * Time.deltaTime;
        }
        if (forwardOrRight)
        {
            transform.Translate(-Vector3.forward * Time.deltaTime * speed);
        }
        else
        {
            transform.Translate(Vector3.right * Time.deltaTime * speed);
        }
    }

    public virtual void Main()
    {
    }

    static TranslateA()
    {
        speed = 0;
    }
}
