/*
 * Spins its object around its own up axis at 450 degrees per second, scaled by frame time.
 */
using System;
using UnityEngine;

[System.Serializable]
public class RotatePoliceLight : MonoBehaviour
{
    public RotatePoliceLight()
    {
    }

    public virtual void Update()
    {
        transform.Rotate((Vector3.up * 450) * Time.deltaTime);
    }

    public virtual void Main()
    {
    }
}
