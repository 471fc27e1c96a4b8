/*
 * Spawns traffic by instantiating a randomly chosen prefab from Tandas every time seconds,
 * starting immediately, once Main has run.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TrafficManager : MonoBehaviour
{
    public GameObject[] Tandas;

    public float time;

    private int i;

    public TrafficManager()
    {
    }

    public virtual void InstanciaTrafico()
    {
        i = UnityEngine.Random.Range(0, Tandas.Length);
        UnityEngine.Object.Instantiate(Tandas[i]);
    }

    public virtual void Main()
    {
        InvokeRepeating("InstanciaTrafico", 0, time);
    }
}
