/*
 * Scrolls the main texture of its renderer's material over time, moving the v offset ten times
 * faster than u.
 */
using System;
using UnityEngine;

[System.Serializable]
public class UVScroll : MonoBehaviour
{
    public float scrollSpeed;

    public UVScroll()
    {
        scrollSpeed = 0.1f;
    }

    public virtual void Update()
    {
        // At scrollSpeed 0.1, after 20 seconds the offset is (0.2, 2).
        float desplazamiento = Time.time * scrollSpeed;
        renderer.material.SetTextureOffset("_MainTex", new Vector2(desplazamiento / 10f, desplazamiento));
    }

    public virtual void Main()
    {
    }
}
