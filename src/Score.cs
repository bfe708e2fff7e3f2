/*
 * Holds the run's score, the best score and the coin total, and writes them to three UI texts each
 * frame. Coins and the best score load from PlayerPrefs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Score : MonoBehaviour
{
	public int count;

	public int topscore;

	public int coin_count;

	public Text count_text;

	public Text coin_text;

	public Text top_text;

	public Score()
	{
	}

	public virtual void Start()
	{
		coin_count = PlayerPrefs.GetInt("coins");
		topscore = PlayerPrefs.GetInt("topscore");
	}

	public virtual void Update()
	{
		// The displayed best score rises live with count; it is saved only elsewhere, on death.
		if (count > topscore)
		{
			topscore = count;
		}
		count_text.text = count.ToString();
		coin_text.text = coin_count.ToString();
		top_text.text = "Best: " + topscore;
	}

	public virtual void Main()
	{
	}
}
