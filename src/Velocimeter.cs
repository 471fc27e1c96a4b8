/*
 * Turns the speedometer needle by rotating its parent, following TranslateA's braking and
 * acceleration. Start stores the parent's rotation as the rest pose, and Update restores it
 * whenever speed is above -1.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Velocimeter : MonoBehaviour
{
    private Quaternion rotacion;

    private float brakeStartSpeed;

    private bool braking = false;

    /// <summary>
    /// Static flag, false when the class loads. When true it makes the needle act as if braking
    /// even while the button is held.
    /// </summary>
    [System.NonSerialized]
    public static bool frenandose;

    public Velocimeter()
    {
    }

    public virtual void Start()
    {
        rotacion = transform.parent.rotation;
    }

    public virtual void Update()
    {
        // Braking (button released, or at a rail) turns the needle only while the parent's y angle
        // is above 85.18819 degrees.
        if ((!Input.GetMouseButton(0) || frenandose) && !(transform.parent.localEulerAngles.y <= 85.18819f))
        {
            if (!braking)
            {
                braking = true;
                brakeStartSpeed = TranslateA.speed;
            }
            // Uses the same limit as TranslateA: the needle moves back only until speed has
            // recovered 50 from where braking began.
            if (Mathf.Abs(brakeStartSpeed) - Mathf.Abs(TranslateA.speed) < 50)
            {
                transform.parent.Rotate(Vector3.up, 16 * Time.deltaTime);
            }
        }
        else
        {
            braking = false;
            if (TranslateA.speed > -100)
            {
                // While speed is above -100 the needle turns at 8 degrees per second, and braking
                // turns it back at 16.
                transform.parent.Rotate(-Vector3.up, 8 * Time.deltaTime);
            }
        }
        if (TranslateA.speed > -1)
        {
            // Near standstill the needle snaps back to its rest rotation.
            transform.parent.rotation = rotacion;
        }
    }

    public virtual void Main()
    {
    }

    static Velocimeter()
    {
        frenandose = false;
    }
}
