/*
 * Holds per-block data read by GoatCode: the top panel, the falling flag, the fall sound and the
 * shared Score.
 */
using System;
using UnityEngine;

[Serializable]
public class Cube : MonoBehaviour
{
	public Material light_panel;

	public Score counter;

	public bool counted;

	public bool isFallingBlock;

	public GameObject qblock;

	public AudioClip fallingsound;

	public Cube()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Main()
	{
	}
}
