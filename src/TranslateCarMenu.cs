/*
 * Loops a menu car along its path. It moves by its own speed against TranslateA.speed, and once
 * its world z drops below -300 it jumps back to the position recorded at Start.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TranslateCarMenu : MonoBehaviour
{
    public float speed;

    private float speedInit;

    private GameObject Player;

    private float ZposicionInit;

    private float XposicionInit;

    private float YposicionInit;

    private int i;

    public virtual void Start()
    {
        speed *= 3;
        this.Player = GameObject.FindGameObjectWithTag("Player");
        ZposicionInit = gameObject.transform.position.z;
        XposicionInit = gameObject.transform.position.x;
        YposicionInit = gameObject.transform.position.y;
    }

    public virtual void Update()
    {
        // With TranslateA.speed at 0, an inspector speed of 10 (30 after Start) moves the car 30
        // units per second along local forward.
        transform.Translate(-Vector3.forward * Time.deltaTime * (-speed - TranslateA.speed));
        Vector3 posicionZ;
        Vector3 posicionX;
        Vector3 posicionY;
        if (transform.position.z < -300)
        {
            // All three axes are restored, so any drift on x or y during the run is undone too.
            posicionZ = transform.position;
            posicionZ.z = ZposicionInit;
            transform.position = posicionZ;
            posicionX = transform.position;
            posicionX.x = XposicionInit;
            transform.position = posicionX;
            posicionY = transform.position;
            posicionY.y = YposicionInit;
            transform.position = posicionY;
        }
    }

    public virtual void Main()
    {
    }
}
