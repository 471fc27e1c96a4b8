/*
 * Animates a steering wheel from the keyboard axis or device tilt. It crossfades to left or right
 * when either input passes its threshold, and otherwise eases back to center over 0.5 seconds.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Volante : MonoBehaviour
{

    public Volante()
    {
    }

    public virtual void Start()
    {
        animation["left"].speed = 0.5f;
        animation["right"].speed = 0.5f;
    }

    public virtual void Update()
    {
        // Left is checked first, so when the axis and the tilt disagree, left wins.
        if (Input.GetAxis("Horizontal") < 0 || Input.acceleration.x < -0.1f)
        {
            animation.CrossFade("left");
            return;
        }
        if (Input.GetAxis("Horizontal") > 0 || Input.acceleration.x > 0.1f)
        {
            animation.CrossFade("right");
            return;
        }
        animation.CrossFade("center", 0.5f);
    }

    public virtual void Main()
    {
    }
}
