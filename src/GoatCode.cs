/*
 * Builds a 100 by 100 staircase of solid and falling blocks with random coins, then hops the
 * player one cell per input across it. Start fills map and mapInt. Each Update, tap or swipe
 * handling turns input into the JumpLeft or JumpRight animator flag plus down, then sets dest and
 * the grid cell and starts a jump. Update eases the parent toward dest and kills the player over
 * an empty or off-grid cell. On landing it lights and scores a solid block or starts Fall on a
 * falling one, and on death physics takes over and coins and the best score go to PlayerPrefs.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GoatCode : MonoBehaviour
{
	public Animator animSM;

	/// <summary>
	/// True while a touch was already down on an earlier frame, so one touch gives only one jump.
	/// </summary>
	private bool touchLastFrame;

	/// <summary>
	/// Set while a jump is in flight; it blocks new input and drives the easing and landing in
	/// Update.
	/// </summary>
	public bool move;

	/// <summary>
	/// Target position of the parent for the current jump; a jump writes only two axes, and the
	/// third keeps the value the last landing snapped to.
	/// </summary>
	public Vector3 dest;

	/// <summary>
	/// Time.time when the current jump began; the easing, the 0.333 s landing and the 0.1 s death
	/// delay are all measured from it.
	/// </summary>
	public float startTime;

	public float swipeStartTime;

	/// <summary>
	/// Grid cell of the goat, moved at the start of a jump, so during flight Update already tests
	/// the target cell; valid values are 0 to 99.
	/// </summary>
	public int goatMapPosX;

	public int goatMapPosZ;

	public Material light_panel;

	public Material cracks;

	public bool dead;

	public bool down;

	public bool useTap;

	public int goatDir;

	public AudioClip jumpSound;

	public Touch touchStart;

	public Touch touchLast;

	public GameObject blockPrefab;

	public GameObject fallingPrefab;

	public GameObject coinPrefab;

	public Score score;

	public Cube[,] map;

	/// <summary>
	/// 0 means no block or one that has fallen, 1 a block not yet scored, and 2 a solid block
	/// already scored.
	/// </summary>
	public int[,] mapInt;

	public GoatCode()
	{
		goatDir = 1;
		map = new Cube[100, 100];
		mapInt = new int[100, 100];
	}

	public virtual void Start()
	{
		Cube cube = null;
		for (int i = 0; i < 100; i++)
		{
			for (int j = 0; j < 100; j++)
			{
				GameObject gameObject = null;
				mapInt[i, j] = 0;
				// About 75% of cells get a block; the three cells at and next to (0,0) always do,
				// so the default start cell and both uphill first steps have one.
				if (UnityEngine.Random.value < 0.75f || (i == 0 && j == 0) || (i == 0 && j == 1) || (i == 1 && j == 0))
				{
					// About 15% of placed cells get a coin one unit above the block; blocks sit at
					// (i, i+j, j), so each step in x or z rises one unit.
					if (UnityEngine.Random.value > 0.85f)
					{
						GameObject coinObject = null;
						Coin coin = null;
						coinObject = (GameObject)UnityEngine.Object.Instantiate(coinPrefab, new Vector3(i, i + j + 1, j), Quaternion.identity);
						coin = (Coin)coinObject.GetComponent(typeof(Coin));
						coin.counter = score;
					}
					// About 20% of placed blocks are falling ones; both kinds get mapInt 1 and
					// differ only by the isFallingBlock flag read on landing.
					if (UnityEngine.Random.value > 0.8f)
					{
						gameObject = (GameObject)UnityEngine.Object.Instantiate(fallingPrefab, new Vector3(i, i + j, j), Quaternion.identity);
						cube = (Cube)gameObject.GetComponent(typeof(Cube));
						cube.counter = score;
						map[i, j] = cube;
						mapInt[i, j] = 1;
					}
					else
					{
						gameObject = (GameObject)UnityEngine.Object.Instantiate(blockPrefab, new Vector3(i, i + j, j), Quaternion.identity);
						cube = (Cube)gameObject.GetComponent(typeof(Cube));
						cube.counter = score;
						map[i, j] = cube;
						mapInt[i, j] = 1;
					}
				}
			}
		}
		map[goatMapPosX, goatMapPosZ].qblock.renderer.materials[0].CopyPropertiesFromMaterial(light_panel);
	}

	public virtual void Update()
	{
		if (!move && !dead)
		{
			// These commands raise the same flags as touch: JumpRight moves +z uphill or -x
			// downhill, and JumpLeft moves +x uphill or -z downhill.
			if (InputCommandUpLeft())
			{
				useTap = true;
				animSM.SetBool("JumpRight", true);
				down = false;
			}
			else if (InputCommandUpRight())
			{
				useTap = true;
				animSM.SetBool("JumpLeft", true);
				down = false;
			}
			else if (InputCommandDownLeft())
			{
				useTap = true;
				animSM.SetBool("JumpRight", true);
				down = true;
			}
			else if (InputCommandDownRight())
			{
				useTap = true;
				animSM.SetBool("JumpLeft", true);
				down = true;
			}
		}
		if (useTap)
		{
			TapControls();
		}
		else
		{
			SwipeControls();
		}
		if (!move)
		{
			return;
		}
		// The lerp factor reaches 1 a third of a second after the jump starts; e.g. 0.1 s in, the
		// frame covers 30% of the distance left.
		transform.parent.position = Vector3.Lerp(transform.parent.position, dest, (Time.time - startTime) * 3f);
		// Bounds are checked first so that mapInt is never indexed outside 0 to 99.
		if (goatMapPosX < 0 || goatMapPosX > 99 || goatMapPosZ < 0 || goatMapPosZ > 99)
		{
			dead = true;
		}
		// A jump toward an empty or fallen cell kills at once, while still in flight.
		if (!dead && mapInt[goatMapPosX, goatMapPosZ] == 0)
		{
			dead = true;
		}
		// After 0.333 s the jump lands and snaps to dest, removing whatever distance the easing
		// left.
		if (!dead && Time.time - startTime > 0.333f && mapInt[goatMapPosX, goatMapPosZ] > 0)
		{
			move = false;
			transform.parent.position = dest;
			// Only cells at 1 react; a solid block goes to 2 so it scores once, while a falling
			// block stays at 1 until Fall clears it.
			if (mapInt[goatMapPosX, goatMapPosZ] == 1)
			{
				if (map[goatMapPosX, goatMapPosZ].isFallingBlock)
				{
					StartCoroutine(Fall(map[goatMapPosX, goatMapPosZ]));
				}
				else
				{
					map[goatMapPosX, goatMapPosZ].qblock.renderer.materials[0].CopyPropertiesFromMaterial(light_panel);
					score.count += 1;
					mapInt[goatMapPosX, goatMapPosZ] = 2;
				}
			}
		}
		// Death physics starts 0.1 s after the jump began; turning isKinematic off makes this run
		// once, and skips it when Fall has already done the same.
		if (dead && Time.time - startTime > 0.1f && rigidbody.isKinematic)
		{
			rigidbody.isKinematic = false;
			rigidbody.useGravity = true;
			rigidbody.AddTorque(new Vector3(UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value) * 50f);
			animSM.CrossFade("fall", 0.33f);
			PlayerPrefs.SetInt("coins", score.coin_count);
			if (PlayerPrefs.GetInt("topscore") < score.count)
			{
				PlayerPrefs.SetInt("topscore", score.count);
			}
		}
	}

	public virtual void TapControls()
	{
		// Passes only on the first frame of a new touch while idle, or when a command has already
		// raised a jump flag; otherwise it just records whether a touch is down.
		if (!(Input.touchCount > 0 && !move && !dead && !touchLastFrame) && !animSM.GetBool("JumpLeft") && !animSM.GetBool("JumpRight"))
		{
			touchLastFrame = Input.touchCount > 0;
			return;
		}
		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			// The right half of the screen raises JumpLeft and the left half JumpRight; the bottom
			// fifth means downhill.
			if (touch.position.x > Screen.width / 2)
			{
				animSM.SetBool("JumpLeft", true);
			}
			else
			{
				animSM.SetBool("JumpRight", true);
			}
			if (touch.position.y < Screen.height / 5)
			{
				down = true;
			}
			else
			{
				down = false;
			}
		}
		if (touchLastFrame)
		{
			return;
		}
		touchLastFrame = true;
		move = true;
		startTime = Time.time;
		AudioSource.PlayClipAtPoint(jumpSound, transform.position);
		Quaternion rotation;
		// Uphill JumpLeft goes +x facing 90°, downhill -z facing 180°; clearing the flag stops the
		// next frame from repeating the jump.
		if (animSM.GetBool("JumpLeft"))
		{
			if (!down)
			{
				dest.x = transform.parent.position.x + 1f;
				dest.y = transform.parent.position.y + 1f;
				goatMapPosX++;
				rotation = transform.rotation;
				rotation.eulerAngles = new Vector3(0f, 90f, 0f);
				transform.rotation = rotation;
			}
			else
			{
				dest.z = transform.parent.position.z - 1f;
				dest.y = transform.parent.position.y - 1f;
				goatMapPosZ--;
				rotation = transform.rotation;
				rotation.eulerAngles = new Vector3(0f, 180f, 0f);
				transform.rotation = rotation;
			}
			animSM.Play("jump_up", -1, 0f);
			animSM.SetBool("JumpLeft", false);
		}
		// Downhill JumpRight goes -x facing -90°, uphill +z facing 0°.
		if (animSM.GetBool("JumpRight"))
		{
			if (down)
			{
				dest.x = transform.parent.position.x - 1f;
				dest.y = transform.parent.position.y - 1f;
				goatMapPosX--;
				rotation = transform.rotation;
				rotation.eulerAngles = new Vector3(0f, -90f, 0f);
				transform.rotation = rotation;
			}
			else
			{
				dest.z = transform.parent.position.z + 1f;
				dest.y = transform.parent.position.y + 1f;
				goatMapPosZ++;
				rotation = transform.rotation;
				rotation.eulerAngles = new Vector3(0f, 0f, 0f);
				transform.rotation = rotation;
			}
			animSM.Play("jump_up", -1, 0f);
			animSM.SetBool("JumpRight", false);
		}
	}

	public virtual void SwipeControls()
	{
		if ((!move && !dead) || animSM.GetBool("JumpLeft") || animSM.GetBool("JumpRight"))
		{
			if (Input.touchCount > 0)
			{
				// The first frame of a touch stores its start, and touchLast then follows the
				// finger while it stays down.
				if (!touchLastFrame)
				{
					touchLastFrame = true;
					touchStart = Input.GetTouch(0);
					swipeStartTime = Time.time;
				}
				touchLast = Input.GetTouch(0);
			}
			// A gesture ends on release or once the finger is more than about 22.4 pixels (the
			// square root of 500) from its start, so a swipe fires before release.
			if ((Input.touchCount == 0 && touchLastFrame) || (touchLastFrame && Vector2.SqrMagnitude(touchStart.position - touchLast.position) > 500f))
			{
				touchLastFrame = false;
				// A swipe right raises JumpLeft, a swipe left JumpRight, and a downward swipe
				// means downhill; e.g. from (100,300) to (140,280) the squared distance is 2000,
				// giving JumpLeft downhill, a move of -z.
				if (Vector2.SqrMagnitude(touchStart.position - touchLast.position) > 500f)
				{
					if (touchStart.position.x < touchLast.position.x)
					{
						animSM.SetBool("JumpLeft", true);
					}
					else
					{
						animSM.SetBool("JumpRight", true);
					}
					if (touchStart.position.y > touchLast.position.y)
					{
						down = true;
					}
					else
					{
						down = false;
					}
				}
				else
				{
					// A short touch acts as a tap: the right half raises JumpLeft, the left half
					// JumpRight, and the bottom sixth, tested afterward, sets down.
					if (touchLast.position.x > Screen.width / 2)
					{
						animSM.SetBool("JumpLeft", true);
						down = false;
					}
					else
					{
						animSM.SetBool("JumpRight", true);
						down = false;
					}
					if (touchLast.position.y < Screen.height / 6)
					{
						down = true;
					}
					else
					{
						down = false;
					}
				}
				move = true;
				startTime = Time.time;
				AudioSource.PlayClipAtPoint(jumpSound, transform.position);
				Quaternion rotation;
				// The moves match TapControls; goatDir records which one was taken: 1 for +x, 2
				// for -z, 3 for -x and 4 for +z.
				if (animSM.GetBool("JumpLeft"))
				{
					if (!down)
					{
						dest.x = transform.parent.position.x + 1f;
						dest.y = transform.parent.position.y + 1f;
						goatMapPosX++;
						rotation = transform.rotation;
						rotation.eulerAngles = new Vector3(0f, 90f, 0f);
						transform.rotation = rotation;
						goatDir = 1;
					}
					else
					{
						dest.z = transform.parent.position.z - 1f;
						dest.y = transform.parent.position.y - 1f;
						goatMapPosZ--;
						rotation = transform.rotation;
						rotation.eulerAngles = new Vector3(0f, 180f, 0f);
						transform.rotation = rotation;
						goatDir = 2;
					}
					animSM.Play("Jump", -1, 0f);
					animSM.SetBool("JumpLeft", false);
				}
				if (animSM.GetBool("JumpRight"))
				{
					if (down)
					{
						dest.x = transform.parent.position.x - 1f;
						dest.y = transform.parent.position.y - 1f;
						goatMapPosX--;
						rotation = transform.rotation;
						rotation.eulerAngles = new Vector3(0f, -90f, 0f);
						transform.rotation = rotation;
						goatDir = 3;
					}
					else
					{
						dest.z = transform.parent.position.z + 1f;
						dest.y = transform.parent.position.y + 1f;
						goatMapPosZ++;
						rotation = transform.rotation;
						rotation.eulerAngles = new Vector3(0f, 0f, 0f);
						transform.rotation = rotation;
						goatDir = 4;
					}
					animSM.Play("Jump", -1, 0f);
					animSM.SetBool("JumpRight", false);
				}
			}
		}
	}

	public virtual IEnumerator Fall(Cube cube)
	{
		// The cell is saved before the wait, because the goat may jump away during it.
		int oldX = goatMapPosX;
		int oldZ = goatMapPosZ;
		// Both materials take the cracked look and the sound plays as a warning; the block drops
		// 0.5 s later.
		map[goatMapPosX, goatMapPosZ].qblock.renderer.materials[0].CopyPropertiesFromMaterial(cracks);
		map[goatMapPosX, goatMapPosZ].qblock.renderer.materials[1].CopyPropertiesFromMaterial(cracks);
		AudioSource.PlayClipAtPoint(cube.fallingsound, transform.position);
		yield return new WaitForSeconds(0.5f);
		cube.rigidbody.isKinematic = false;
		cube.rigidbody.useGravity = true;
		cube.rigidbody.AddTorque(new Vector3(UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value) * 10f);
		// Marking the cell empty makes any later landing there a death in Update.
		mapInt[oldX, oldZ] = 0;
		// The goat dies here only if it is still on that cell; a jump begun during the wait has
		// already changed goatMapPosX or goatMapPosZ.
		if (oldX == goatMapPosX && oldZ == goatMapPosZ)
		{
			dead = true;
			rigidbody.isKinematic = false;
			rigidbody.useGravity = true;
			rigidbody.AddTorque(new Vector3(UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value) * 50f);
			animSM.CrossFade("Fall", 0.33f);
			PlayerPrefs.SetInt("coins", score.coin_count);
			if (PlayerPrefs.GetInt("topscore") < score.count)
			{
				PlayerPrefs.SetInt("topscore", score.count);
			}
		}
	}

	public virtual bool InputCommandUpLeft()
	{
		return false;
	}

	public virtual bool InputCommandUpRight()
	{
		return false;
	}

	public virtual bool InputCommandDownLeft()
	{
		return false;
	}

	public virtual bool InputCommandDownRight()
	{
		return false;
	}

	/// <summary>
	/// True on the frame the pair completes in either order: one key goes down while the other is
	/// held, or both go down together; holding both afterwards gives false.
	/// </summary>
	public virtual bool KeyCombination(KeyCode code1, KeyCode code2)
	{
		bool pressed = Input.GetKey(code1);
		if (pressed)
		{
			pressed = Input.GetKeyDown(code2);
		}
		if (!pressed)
		{
			pressed = Input.GetKeyDown(code1);
			if (pressed)
			{
				pressed = Input.GetKey(code2);
			}
		}
		return pressed;
	}

	public virtual void Main()
	{
	}
}
