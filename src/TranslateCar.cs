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
        // Inspector speed is tripled once at start.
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
            // Moves by the car's own speed minus the shared player speed, so traffic appears to
            // scroll past the player.
            transform.Translate(-Vector3.forward * Time.deltaTime * (-speed - TranslateA.speed));
        }
        else
        {
            transform.Translate(Vector3.forward * Time.deltaTime * (speed - TranslateA.speed));
        }
        if (!inMenu)
        {
            // Cars more than 20 units past the player in z are destroyed; menu cars are kept
            // because there is no player to compare with.
            if (transform.position.z > (this.Player.transform.position.z + 20))
            {
                UnityEngine.Object.Destroy(gameObject);
            }
        }
        float balanceo;
        Quaternion rotacionBalanceo;
        float cabeceo;
        Quaternion rotacionCabeceo;
        int ceroZ;
        Quaternion rotacionZ;
        int ceroX;
        Quaternion rotacionX;
        float alturaInicial;
        Vector3 posicionLocal;
        // While hit, rotation components are written directly, giving a small wobble; otherwise
        // tilt is zeroed and height reset every frame.
        if (chocado)
        {
            balanceo = Mathf.PingPong(Time.time, 0.01f);
            rotacionBalanceo = transform.localRotation;
            rotacionBalanceo.z = balanceo;
            transform.localRotation = rotacionBalanceo;
            cabeceo = Mathf.PingPong(Time.time, 0.1f);
            rotacionCabeceo = transform.localRotation;
            rotacionCabeceo.x = cabeceo;
            transform.localRotation = rotacionCabeceo;
            if (inverso)
            {
                transform.Translate(-Vector3.right * Time.deltaTime * (-speed - TranslateA.speed));
            }
        }
        else
        {
            ceroZ = 0;
            rotacionZ = transform.localRotation;
            rotacionZ.z = ceroZ;
            transform.localRotation = rotacionZ;
            ceroX = 0;
            rotacionX = transform.localRotation;
            rotacionX.x = ceroX;
            transform.localRotation = rotacionX;
            alturaInicial = YposicionInit;
            posicionLocal = transform.localPosition;
            posicionLocal.y = alturaInicial;
            transform.localPosition = posicionLocal;
        }
    }

    /// <summary>
    /// Marks the car as hit and lights it for half a second of scaled time.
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
