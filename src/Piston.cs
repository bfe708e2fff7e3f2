/*
 * Once the Player hits it, movingPiston moves along its local y each frame by -0.15·sin(15t),
 * oscillating with no end.
 */
using System;
using UnityEngine;

[Serializable]
public class Piston : MonoBehaviour
{
	public GameObject movingPiston;

	public bool moving;

	public Piston()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (moving)
		{
			movingPiston.transform.Translate(new Vector3(0f, Mathf.Sin(15f * Time.fixedTime) * -0.15f, 0f));
		}
	}

	public virtual void OnCollisionEnter(Collision other)
	{
		if (other.collider.tag == "Player")
		{
			moving = true;
		}
	}

	public virtual void Main()
	{
	}
}
