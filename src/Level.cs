using System;
using UnityEngine;

/// <summary>
/// Builds a random-walk field of 1000 blocks centred on the origin.
/// </summary>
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
		map = (int[,])Array.CreateInstance(typeof(int), new int[2] { 100, 100 });
	}

	public virtual void Start()
	{
		int num = 50;
		int num2 = 50;
		// The start cell is marked without a block, so the walk never places one there.
		map[num, num2] = 1;
		for (int i = 0; i < 1000; i++)
		{
			int num3 = (int)(UnityEngine.Random.value * 4f);
			int num4 = num3;
			if (num4 == 0)
			{
				num++;
			}
			else if (num4 == 1)
			{
				num2++;
			}
			else if (num4 == 2)
			{
				num--;
			}
			else if (num4 == 3)
			{
				num2--;
			}
			// The walk is clamped to 0..99, so it can run along the edges but never leaves the
			// grid.
			if (num > 99)
			{
				num = 99;
			}
			if (num2 > 99)
			{
				num2 = 99;
			}
			if (num < 0)
			{
				num = 0;
			}
			if (num2 < 0)
			{
				num2 = 0;
			}
			GameObject gameObject = null;
			Cube cube = null;
			GameObject gameObject3 = null;
			Coin coin = null;
			if (map[num, num2] == 0)
			{
				map[num, num2] = 1;
				// About 80% plain blocks, 20% falling blocks raised by 0.4.
				if (!(UnityEngine.Random.value >= 0.8f))
				{
					gameObject = (GameObject)UnityEngine.Object.Instantiate(blockPrefab, new Vector3(num - 50, 0f, num2 - 50), Quaternion.identity);
					cube = (Cube)gameObject.GetComponent(typeof(Cube));
					cube.counter = score;
				}
				else
				{
					gameObject = (GameObject)UnityEngine.Object.Instantiate(fallingBlock, new Vector3(num - 50, 0.4f, num2 - 50), Quaternion.identity);
					cube = (Cube)gameObject.GetComponent(typeof(Cube));
					cube.counter = score;
				}
				gameObject.transform.parent = transform;
				// About 1.3% of new blocks get a coin.
				if (!(UnityEngine.Random.value <= 0.987f))
				{
					gameObject3 = (GameObject)UnityEngine.Object.Instantiate(coinPrefab, new Vector3(num - 50, 0.8f, num2 - 50), Quaternion.identity);
					gameObject3.transform.Rotate(new Vector3(90f, 0f, 0f));
					gameObject3.transform.parent = transform;
					coin = (Coin)gameObject3.GetComponent(typeof(Coin));
					coin.counter = score;
				}
			}
			else
			{
				// Revisiting a used cell does not count, so exactly 1000 new cells get blocks.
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
