/*
 * At start, sets the float shader property named by paramString on this renderer's material to 1.
 */
using System;
using UnityEngine;

[Serializable]
public class shaderbreak : MonoBehaviour
{
	public string paramString;

	public shaderbreak()
	{
	}

	public virtual void Start()
	{
		renderer.material.SetFloat(paramString, 1f);
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
