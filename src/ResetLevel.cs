/*
 * Reloads the scene at build index 0 when an object tagged Player enters this trigger.
 */
using System;
using UnityEngine;

[Serializable]
public class ResetLevel : MonoBehaviour
{
	public ResetLevel()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			Application.LoadLevel(0);
		}
	}

	public virtual void Main()
	{
	}
}
