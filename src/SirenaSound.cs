/*
 * Turns a siren's audio volume and a lights object on or off depending on how close the nearest
 * object tagged car is. For the first ten seconds of Time.time both are forced on. After that,
 * each frame EncuentraCocheCercano searches every car-tagged object and picks the closest, and
 * Update compares that object's distance with distanciaCoches.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SirenaSound : MonoBehaviour
{
    private float distanciaCoches;

    private GameObject Coche;

    public GameObject Luces;

    public SirenaSound()
    {
        // Threshold in world units: a car nearer than 100 keeps the siren audible and the lights
        // active.
        distanciaCoches = 100;
    }

    public virtual void Update()
    {
        if (Time.time < 10)
        {
            audio.volume = 1;
            Luces.SetActive(true);
            
        }
        else
        {
            Coche = EncuentraCocheCercano();
            // With no car-tagged object the search returns null, so volume and lights keep
            // whatever state they last had.
            if (Coche)
            {

                if (Vector3.Distance(transform.position, Coche.transform.position) < distanciaCoches)
                {
                    audio.volume = 1;
                    Luces.SetActive(true);
                    
                }
                else
                {
                    audio.volume = 0;
                    Luces.SetActive(false);
                }
            }
        }
    }

    public virtual GameObject EncuentraCocheCercano()
    {
        GameObject[] objetivos = GameObject.FindGameObjectsWithTag("car");
        GameObject objetivoCercano = null;
        float distanciaMinima = float.PositiveInfinity;
        Vector3 posicionActual;
        float distanciaActual;
        int indice = 0;
        for (int total = objetivos.Length; indice < total; indice++)
        {
            posicionActual = objetivos[indice].transform.position - transform.position;
            // Squared distance skips the square root, and the ordering stays the same, so the
            // nearest object still wins.
            distanciaActual = posicionActual.sqrMagnitude;
            if (distanciaActual < distanciaMinima)
            {
                objetivoCercano = objetivos[indice];
                distanciaMinima = distanciaActual;
            }
        }
        return objetivoCercano;
    }

    public virtual void Main()
    {
    }
}
