/*
 * Moves a pickup by the player's speed and destroys it once its z passes the player's.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TranslateNitro : MonoBehaviour
{
    private GameObject Player;

    public virtual void Start()
    {
        this.Player = GameObject.FindGameObjectWithTag("Player");
    }

    public virtual void Update()
    {
        // TranslateA.speed is negative while moving, so the pickup actually travels along its
        // local up axis.
        transform.Translate(-Vector3.up * Time.deltaTime * TranslateA.speed);
        if (transform.position.z > this.Player.transform.position.z)
        {
            UnityEngine.Object.Destroy(gameObject);
        }
    }

    public virtual void Main()
    {
    }
}
