/*
 * Carves a random walk of 1000 new cells over a 100 by 100 grid and puts a block on each, about
 * 80% solid and the rest falling, with occasional coins. All objects are parented to this one,
 * centred on the origin, and the level is turned 45° at the end.
 */
using System;
using UnityEngine;

[Serializable]
public class Level : MonoBehaviour
{
	public GameObject blockPrefab;

	public GameObject fallingBlock;

	public GameObject spinnerPrefab;

	public GameObject coinPrefab;

	public Score score;

	public int[,] map;

	public Level()
	{
		map = new int[100, 100];
	}

	public virtual void Start()
	{
		int x = 50;
		int z = 50;
		map[x, z] = 1;
		// A revisited cell undoes the count with i--, so the loop ends only after 1000 new cells.
		for (int i = 0; i < 1000; i++)
		{
			int direction = (int)(UnityEngine.Random.value * 4f);
			if (direction == 0)
			{
				x++;
			}
			else if (direction == 1)
			{
				z++;
			}
			else if (direction == 2)
			{
				x--;
			}
			else if (direction == 3)
			{
				z--;
			}
			// Clamping keeps the walk inside the array; a move into an edge leaves the cell
			// unchanged and counts as a revisit.
			if (x > 99)
			{
				x = 99;
			}
			if (z > 99)
			{
				z = 99;
			}
			if (x < 0)
			{
				x = 0;
			}
			if (z < 0)
			{
				z = 0;
			}
			GameObject gameObject = null;
			Cube cube = null;
			GameObject coinObject = null;
			Coin coin = null;
			if (map[x, z] == 0)
			{
				map[x, z] = 1;
				if (UnityEngine.Random.value < 0.8f)
				{
					gameObject = (GameObject)UnityEngine.Object.Instantiate(blockPrefab, new Vector3(x - 50, 0f, z - 50), Quaternion.identity);
					cube = (Cube)gameObject.GetComponent(typeof(Cube));
					cube.counter = score;
				}
				else
				{
					gameObject = (GameObject)UnityEngine.Object.Instantiate(fallingBlock, new Vector3(x - 50, 0.4f, z - 50), Quaternion.identity);
					cube = (Cube)gameObject.GetComponent(typeof(Cube));
					cube.counter = score;
				}
				gameObject.transform.parent = transform;
				// About 1.3% of new blocks get a coin, which lies flat after the 90° turn about x.
				if (UnityEngine.Random.value > 0.987f)
				{
					coinObject = (GameObject)UnityEngine.Object.Instantiate(coinPrefab, new Vector3(x - 50, 0.8f, z - 50), Quaternion.identity);
					coinObject.transform.Rotate(new Vector3(90f, 0f, 0f));
					coinObject.transform.parent = transform;
					coin = (Coin)coinObject.GetComponent(typeof(Coin));
					coin.counter = score;
				}
			}
			else
			{
				i--;
			}
		}
		transform.Rotate(new Vector3(0f, 45f, 0f));
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
