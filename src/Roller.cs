/*
 * Pushes this rigidbody with an acceleration, driven by finger drag when useTouch is set and by
 * device tilt otherwise.
 */
using System;
using UnityEngine;

[Serializable]
public class Roller : MonoBehaviour
{
	public float factor;

	private float startTime;

	private Vector3 startPos;

	private bool useTouch;

	private Vector2 touchStartPos;

	private bool touchLastFrame;

	private float touchSensitivity;

	public Material material;

	public Light mylight;

	public Roller()
	{
		factor = 10f;
		useTouch = true;
		touchSensitivity = 0.15f;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		Vector3 force = Vector3.zero;
		Touch touch = default(Touch);
		if (useTouch)
		{
			if (Input.touchCount > 0)
			{
				touch = Input.GetTouch(0);
				if (!touchLastFrame)
				{
					touchStartPos = touch.position;
					touchLastFrame = true;
				}
				else
				{
					// The force grows with the drag from the start point; e.g. 100 pixels to the
					// right gives a force.x of 15 at a sensitivity of 0.15.
					force.x = (touch.position.x - touchStartPos.x) * touchSensitivity;
					force.z = (touch.position.y - touchStartPos.y) * touchSensitivity;
				}
			}
			else
			{
				touchLastFrame = false;
			}
			// The start point creeps toward the finger by 3 times deltaTime each frame, so a held
			// drag weakens over time.
			touchStartPos = Vector2.Lerp(touchStartPos, touch.position, 3f * Time.deltaTime);
		}
		else
		{
			force.z = Input.acceleration.y * factor;
			force.x = Input.acceleration.x * factor;
		}
		rigidbody.AddForce(force, ForceMode.Acceleration);
	}

	public virtual void Main()
	{
	}
}
