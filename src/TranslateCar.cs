/*
 * Moves a traffic car relative to the player's speed and removes it once it is 20 units past the
 * player on z. It also plays a short crash wobble with its two lights. FisicaYLuces sets chocado
 * for half a second, and during that time Update rocks the local rotation. At other times Update
 * flattens the x and z rotation and pins the local height recorded at Start.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class TranslateCar : MonoBehaviour
{
    public float speed;

    private float speedInit;

    private GameObject Player;

    public bool inMenu;

    private bool chocado = false;

    private float YposicionInit;

    public GameObject luz1;

    public GameObject luz2;

    private int i;

    public bool inverso;

    public virtual void Start()
    {
        // The inspector speed is tripled once at start, the same scaling TranslateCarMenu and
        // TranslatePolice use.
        speed *= 3;
        this.Player = GameObject.FindGameObjectWithTag("Player");
        YposicionInit = transform.localPosition.y;
        luz1.light.enabled = false;
        luz2.light.enabled = false;
    }

    public virtual void Update()
    {
        if (!inverso)
        { 
            // With speed 30 and TranslateA.speed -60, the car moves 30 units per second along its
            // local back direction. The inverso branch would give 90 along local forward.
            transform.Translate(-Vector3.forward * Time.deltaTime * (-speed - TranslateA.speed));
        }
        else
        {
            transform.Translate(Vector3.forward * Time.deltaTime * (speed - TranslateA.speed));
        }
        // Menu cars skip the despawn check and are never destroyed here.
        if (!inMenu)
        {
            if (transform.position.z > (this.Player.transform.position.z + 20))
            {
                UnityEngine.Object.Destroy(gameObject);
            }
        }
        Quaternion rotacionBalanceo;
        Quaternion rotacionCabeceo;
        Quaternion rotacionZ;
        Quaternion rotacionX;
        Vector3 posicionLocal;
        if (chocado)
        {
            rotacionBalanceo = transform.localRotation;
            // Raw quaternion components get PingPong values: z swings within 0 to 0.01 and x
            // within 0 to 0.1, giving a small tilt.
            rotacionBalanceo.z = Mathf.PingPong(Time.time, 0.01f);
            transform.localRotation = rotacionBalanceo;
            rotacionCabeceo = transform.localRotation;
            rotacionCabeceo.x = Mathf.PingPong(Time.time, 0.1f);
            transform.localRotation = rotacionCabeceo;
            // Reversed cars also slide sideways while hit.
            if (inverso)
            {
                transform.Translate(-Vector3.right * Time.deltaTime * (-speed - TranslateA.speed));
            }
        }
        else
        {
            rotacionZ = transform.localRotation;
            rotacionZ.z = 0;
            transform.localRotation = rotacionZ;
            rotacionX = transform.localRotation;
            rotacionX.x = 0;
            transform.localRotation = rotacionX;
            posicionLocal = transform.localPosition;
            posicionLocal.y = YposicionInit;
            transform.localPosition = posicionLocal;
        }
    }

    /// <summary>
    /// Each call clears chocado after its own half second, so with overlapping calls the first to
    /// finish ends the wobble and turns off the lights.
    /// </summary>
    public virtual IEnumerator FisicaYLuces()
    {
        chocado = true;
        luz1.light.enabled = true;
        luz2.light.enabled = true;
        yield return new WaitForSeconds(0.5f);
        chocado = false;
        luz1.light.enabled = false;
        luz2.light.enabled = false;
    }

    public virtual void Main()
    {
    }
}
