// Example host: it does the part of scene 0 that the Unity editor and engine would do, on the engine
// stand-in in stubs/. It builds the scene, turns each line of standard input into a touch, runs
// frames at 60 a second and delivers the trigger events that physics would. The scripts do the rest.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public const float frame = 1f / 60f;

	public static GoatCode goat;

	public static Score score;

	public static ResetLevel reset;

	public static List<Coin> touched = new List<Coin>();

	public static void Main()
	{
		Screen.width = 800;
		Screen.height = 600;
		Engine.levels[0] = BuildScene;
		Application.LoadLevel(0);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Play(line);
			Console.WriteLine("count {0}, coins {1}, {2}, cell {3} {4}{5}", score.count_text.text, score.coin_text.text, score.top_text.text, goat.goatMapPosX, goat.goatMapPosZ, goat.dead ? ", dead" : "");
			if (goat.dead)
			{
				// The dead goat falls into the trigger below the field, which loads scene 0 again.
				reset.gameObject.SendMessage("OnTriggerEnter", goat.gameObject.GetComponent(typeof(Collider)));
			}
		}
	}

	/// <summary>
	/// Scene 0 as the editor wires it. The player comes before Score, so that Score shows the count
	/// of the same frame.
	/// </summary>
	public static void BuildScene()
	{
		GameObject player = new GameObject("Goat");
		GameObject model = new GameObject("GoatModel");
		model.tag = "Player";
		model.transform.parent = player.transform;
		goat = model.AddComponent<GoatCode>();
		goat.animSM = model.AddComponent<Animator>();
		model.AddComponent<Rigidbody>().isKinematic = true;
		model.AddComponent<Collider>();
		goat.light_panel = Paint("_Lit");
		goat.cracks = Paint("_Cracks");
		goat.jumpSound = new AudioClip { name = "jump" };
		goat.blockPrefab = Block(false);
		goat.fallingPrefab = Block(true);
		goat.coinPrefab = Prefab("Coin", 1);
		goat.coinPrefab.AddComponent<Coin>().coinsound = new AudioClip { name = "coin" };
		score = new GameObject("Score").AddComponent<Score>();
		score.count_text = score.gameObject.AddComponent<Text>();
		score.coin_text = score.gameObject.AddComponent<Text>();
		score.top_text = score.gameObject.AddComponent<Text>();
		goat.score = score;
		reset = new GameObject("Reset").AddComponent<ResetLevel>();
		reset.transform.position = new Vector3(0f, -20f, 0f);
		touched.Clear();
	}

	/// <summary>
	/// A material with one property that tells it apart.
	/// </summary>
	public static Material Paint(string property)
	{
		Material material = new Material();
		material.SetFloat(property, 1f);
		return material;
	}

	/// <summary>
	/// A prefab, not live in the scene, with a renderer of that many plain materials.
	/// </summary>
	public static GameObject Prefab(string name, int materials)
	{
		GameObject prefab = new GameObject(name);
		Engine.objects.Remove(prefab);
		Renderer renderer = prefab.AddComponent<Renderer>();
		renderer.sharedMaterials = new Material[materials];
		for (int i = 0; i < materials; i++)
		{
			renderer.sharedMaterials[i] = new Material();
		}
		return prefab;
	}

	public static GameObject Block(bool falling)
	{
		GameObject prefab = Prefab(falling ? "FallingBlock" : "Block", 2);
		Cube cube = prefab.AddComponent<Cube>();
		cube.isFallingBlock = falling;
		cube.fallingsound = new AudioClip { name = "crack" };
		cube.qblock = prefab;
		prefab.AddComponent<Rigidbody>().isKinematic = true;
		return prefab;
	}

	/// <summary>
	/// One line of input: "X Y" touches there and lifts, "X1 Y1 X2 Y2" drags over four frames and
	/// lifts, an empty line lets one second pass. Then frames run until the jump has landed or the
	/// goat's death has run, and a coin on the cell it stands on gets the player's trigger, once.
	/// </summary>
	public static void Play(string line)
	{
		float[] p = Array.ConvertAll(line.Split(' ', StringSplitOptions.RemoveEmptyEntries), float.Parse);
		for (int i = 0; i < (p.Length == 4 ? 4 : p.Length / 2); i++)
		{
			Vector2 from = new Vector2(p[0], p[1]);
			Vector2 to = new Vector2(p[p.Length - 2], p[p.Length - 1]);
			Input.touches = new Touch[] { new Touch { position = Vector2.Lerp(from, to, i / 3f) } };
			Engine.Frame(frame);
		}
		Input.touches = new Touch[0];
		for (int i = p.Length == 0 ? 60 : 1; i > 0; i--)
		{
			Engine.Frame(frame);
		}
		while ((goat.move || goat.dead) && goat.rigidbody.isKinematic)
		{
			Engine.Frame(frame);
		}
		foreach (GameObject gameObject in Engine.objects.ToArray())
		{
			Coin coin = (Coin)gameObject.GetComponent(typeof(Coin));
			if (coin != null && !goat.dead && !touched.Contains(coin) && gameObject.transform.position.x == goat.goatMapPosX && gameObject.transform.position.z == goat.goatMapPosZ)
			{
				touched.Add(coin);
				gameObject.SendMessage("OnTriggerEnter", goat.gameObject.GetComponent(typeof(Collider)));
			}
		}
	}
}
