/*
 * Slides the main texture sideways by elapsed time times scrollSpeed; e.g. after 100 s the offset
 * is 1.
 */
using System;
using UnityEngine;

[Serializable]
public class ScrollClouds : MonoBehaviour
{
	public float scrollSpeed;

	public ScrollClouds()
	{
		scrollSpeed = 0.01f;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		float x = Time.time * scrollSpeed;
		renderer.material.SetTextureOffset("_MainTex", new Vector2(x, 0f));
	}

	public virtual void Main()
	{
	}
}
