/*
 * Fills a 10 by 10 staircase with blocks at (i, i+j, j), so each step in x or z rises one unit.
 * About 10% of cells stay empty and null in map, and each block is parented here and given the
 * shared Score.
 */
using System;
using UnityEngine;

[Serializable]
public class QBertLevel : MonoBehaviour
{
	public GameObject blockPrefab;

	public Score score;

	public GameObject[,] map;

	public QBertLevel()
	{
		map = new GameObject[10, 10];
	}

	public virtual void Start()
	{
		Cube cube = null;
		for (int i = 0; i < 10; i++)
		{
			for (int j = 0; j < 10; j++)
			{
				GameObject gameObject = null;
				if (UnityEngine.Random.value < 0.9f)
				{
					gameObject = (GameObject)UnityEngine.Object.Instantiate(blockPrefab, new Vector3(i, i + j, j), Quaternion.identity);
					gameObject.transform.parent = transform;
					map[i, j] = gameObject;
					cube = (Cube)gameObject.GetComponent(typeof(Cube));
					cube.counter = score;
				}
			}
		}
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
