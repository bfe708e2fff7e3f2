/*
 * Turns about local z by speed degrees each frame, so the spin rate depends on the frame rate.
 */
using System;
using UnityEngine;

[Serializable]
public class Spinner : MonoBehaviour
{
	public float speed;

	public Spinner()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		transform.Rotate(new Vector3(0f, 0f, speed));
	}

	public virtual void Main()
	{
	}
}
