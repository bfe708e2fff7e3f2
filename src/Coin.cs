using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Collectible that spins in place and, on first contact with the player, flies up, plays a sound,
/// hides itself and adds one to the coin counter.
/// </summary>
[Serializable]
public class Coin : MonoBehaviour
{
	public Score counter;

	public bool counted;

	public AudioClip coinsound;

	public float rotSpeed;

	public float moveSpeed;

	public Coin()
	{
		rotSpeed = 2f;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// Rotation and lift are applied per frame, so their speed depends on frame rate.
		transform.Rotate(new Vector3(0f, rotSpeed, 0f));
		transform.Translate(new Vector3(0f, moveSpeed, 0f));
	}

	/// <summary>
	/// Unity runs an IEnumerator OnTriggerEnter as a coroutine, so the waits below delay the pickup
	/// without blocking the frame.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter(Collider other)
	{
		if (!counted && other.tag == "Player")
		{
			yield return new WaitForSeconds(0.2f);
			rotSpeed = 20f;
			moveSpeed = 0.1f;
			AudioSource.PlayClipAtPoint(coinsound, transform.position);
			yield return new WaitForSeconds(0.5f);
			renderer.enabled = false;
			// The coin is counted only after both waits, about 0.7 s after contact, and saved at once,
			// since a death on a falling block saves the coins 0.5 s after landing.
			counter.coin_count += 1;
			PlayerPrefs.SetInt("coins", counter.coin_count);
			counted = true;
		}
	}

	public virtual void Main()
	{
	}
}
