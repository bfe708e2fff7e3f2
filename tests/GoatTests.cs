using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the goat does, played on scene 0 as the example builds it, with no saved values.
/// </summary>
public class GoatTests
{
	private GoatCode goat;

	/// <summary>
	/// Deleting PlayerPrefs.txt makes every GetInt return 0, so no test sees coins or a best left
	/// by another.
	/// </summary>
	public GoatTests()
	{
		File.Delete(PlayerPrefs.path);
		// The held-tap test leaves its touch set, and the first frame here would read it.
		Input.touches = new Touch[0];
		Screen.width = 800;
		Screen.height = 600;
		// ScriptTests registers a counting builder for scene 0, so the real builder is put back
		// before loading.
		Engine.levels[0] = Program.BuildScene;
		Application.LoadLevel(0);
		// One frame calls Start on each new script, so the field it builds is in place when the
		// test begins.
		Engine.Frame(Program.frame);
		goat = Program.goat;
	}

	/// <summary>
	/// Takes the first T from each live object; prefabs are out of Engine.objects, so only placed
	/// things are counted.
	/// </summary>
	public static List<T> All<T>() where T : Component
	{
		List<T> found = new List<T>();
		foreach (GameObject thing in Engine.objects)
		{
			if (thing.GetComponent(typeof(T)) != null)
			{
				found.Add((T)thing.GetComponent(typeof(T)));
			}
		}
		return found;
	}

	/// <summary>
	/// A live object with only this tag and a Collider, to hand to a trigger or collision handler
	/// that checks the tag.
	/// </summary>
	public static Collider Tagged(string tag)
	{
		GameObject thing = new GameObject(tag);
		thing.tag = tag;
		return thing.AddComponent<Collider>();
	}

	/// <summary>
	/// Reads the renderer's own material copies, made on first use, so a property set on one block
	/// does not show on its prefab.
	/// </summary>
	private static bool Has(Cube cube, int material, string property)
	{
		return cube.qblock.renderer.materials[material].properties.ContainsKey(property);
	}

	/// <summary>
	/// Instantiate points any public field that held the prefab at the copy, so the Cube's qblock
	/// is the new block itself; the height x + z matches the staircase, and a Cube already in that
	/// cell is replaced in both grids.
	/// </summary>
	private Cube Put(int x, int z, bool falling)
	{
		GameObject block = (GameObject)Object.Instantiate(falling ? goat.fallingPrefab : goat.blockPrefab, new Vector3(x, x + z, z), Quaternion.identity);
		goat.map[x, z] = (Cube)block.GetComponent(typeof(Cube));
		goat.mapInt[x, z] = 1;
		return goat.map[x, z];
	}

	/// <summary>
	/// With MoveTo(5, 5) the goat's parent stands at (5, 10, 5), and the four neighbouring blocks
	/// mean a jump to (6, 5) lands at height 11 in any direction.
	/// </summary>
	private void MoveTo(int x, int z)
	{
		goat.goatMapPosX = x;
		goat.goatMapPosZ = z;
		goat.dest = goat.transform.parent.position = new Vector3(x, x + z, z);
		Put(x + 1, z, false);
		Put(x - 1, z, false);
		Put(x, z + 1, false);
		Put(x, z - 1, false);
	}

	[Fact]
	public void StartBuildsTheStaircaseLightsTheStartBlockAndPlacesCoins()
	{
		// Across the 100 by 100 grid, mapInt is 1 exactly where map holds a Cube, which stands at
		// height i + j and shares the goat's Score.
		for (int i = 0; i < 100; i++)
		{
			for (int j = 0; j < 100; j++)
			{
				Cube cube = goat.map[i, j];
				Assert.Equal(cube == null ? 0 : 1, goat.mapInt[i, j]);
				if (cube != null)
				{
					Assert.Equal(new Vector3(i, i + j, j), cube.transform.position);
					Assert.Same(goat.score, cube.counter);
				}
			}
		}
		Assert.NotNull(goat.map[0, 1]);
		Assert.NotNull(goat.map[1, 0]);
		Assert.True(Has(goat.map[0, 0], 0, "_Lit"));
		Assert.False(Has(goat.map[1, 0], 0, "_Lit"));
		// Each coin floats one unit above a filled cell: at x 3, z 4 it has y 8.
		Assert.NotEmpty(All<Coin>());
		foreach (Coin coin in All<Coin>())
		{
			Vector3 position = coin.transform.position;
			Assert.Equal(position.x + position.z + 1, position.y);
			Assert.Equal(1, goat.mapInt[(int)position.x, (int)position.z]);
			Assert.Same(goat.score, coin.counter);
		}
	}

	/// <summary>
	/// Screen is 800 by 600. A four-number line drags over four frames: "300 300 400 300" drags 100
	/// right and ends on (6, 5) at height 11, direction 1. A two-number line is a single touch, and
	/// the table expects the same four moves from where on the screen it lands.
	/// </summary>
	[Theory]
	[InlineData("300 300 400 300", 6, 5, 11, 1)]
	[InlineData("300 300 400 200", 5, 4, 9, 2)]
	[InlineData("400 300 300 200", 4, 5, 9, 3)]
	[InlineData("400 300 300 300", 5, 6, 11, 4)]
	[InlineData("600 300", 6, 5, 11, 1)]
	[InlineData("200 300", 5, 6, 11, 4)]
	[InlineData("600 50", 5, 4, 9, 2)]
	[InlineData("200 50", 4, 5, 9, 3)]
	[InlineData("200 110", 5, 6, 11, 4)]
	public void SwipeOrShortTouchJumpsByDirection(string line, int x, int z, float height, int dir)
	{
		MoveTo(5, 5);
		Program.Play(line);
		Assert.Equal((x, z, height, dir), (goat.goatMapPosX, goat.goatMapPosZ, goat.transform.parent.position.y, goat.goatDir));
		Assert.Same(goat.jumpSound, AudioSource.lastClip);
	}

	/// <summary>
	/// In tap mode a touch held for twenty frames still moves one cell; "200 110" here goes to (4,
	/// 5), while as a short touch it goes to (5, 6).
	/// </summary>
	[Theory]
	[InlineData(600, 300, 6, 5)]
	[InlineData(200, 300, 5, 6)]
	[InlineData(600, 110, 5, 4)]
	[InlineData(200, 110, 4, 5)]
	public void HeldTapJumpsOnceByScreenPart(float touchX, float touchY, int x, int z)
	{
		goat.useTap = true;
		MoveTo(5, 5);
		Input.touches = new Touch[] { new Touch { position = new Vector2(touchX, touchY) } };
		for (int i = 0; i < 20; i++)
		{
			Engine.Frame(Program.frame);
		}
		Assert.Equal((x, z), (goat.goatMapPosX, goat.goatMapPosZ));
	}

	[Fact]
	public void LandingLightsAnUnlitBlockAndScoresItOnce()
	{
		// The goat starts on cell (0, 0), so "600 300" lands on (1, 0) at height 1.
		Cube block = Put(1, 0, false);
		Put(1, 1, false);
		Program.Play("600 300");
		// The jump ends on the first frame at least a third of a second after it began.
		Assert.InRange(Time.time - goat.startTime, 0.333f, 0.333f + Program.frame);
		Assert.Equal(new Vector3(1, 1, 0), goat.transform.parent.position);
		Assert.True(Has(block, 0, "_Lit"));
		// A landing lights the block, scores 1 and marks its cell 2 in mapInt.
		Assert.Equal((1, 2), (goat.score.count, goat.mapInt[1, 0]));
		// Up to (1, 1) scores a second point; back onto the lit (1, 0) scores nothing, so the
		// count stays 2.
		Program.Play("200 300");
		Program.Play("600 50");
		Assert.Equal((1, 0, 2), (goat.goatMapPosX, goat.goatMapPosZ, goat.score.count));
	}

	[Fact]
	public void FallingBlockCracksThenDropsWithTheGoatOnIt()
	{
		// With no coins left, Play sends no coin trigger and the coin count stays at the 3 set
		// here.
		Engine.objects.RemoveAll(thing => thing.GetComponent(typeof(Coin)) != null);
		Cube block = Put(1, 0, true);
		goat.score.count = 2;
		goat.score.coin_count = 3;
		Program.Play("600 300");
		// Landing cracks both materials and plays the crack clip, but the block stays kinematic
		// and is not scored.
		Assert.True(Has(block, 0, "_Cracks") && Has(block, 1, "_Cracks"));
		Assert.Same(block.fallingsound, AudioSource.lastClip);
		Assert.True(block.rigidbody.isKinematic);
		Assert.Equal(2, goat.score.count);
		// A second later the block drops under gravity, its cell empties and the goat on it dies,
		// saving 3 coins and the count 2 as the best over no saved value.
		Program.Play("");
		Assert.False(block.rigidbody.isKinematic);
		Assert.True(block.rigidbody.useGravity);
		Assert.Equal(0, goat.mapInt[1, 0]);
		Assert.True(goat.dead);
		Assert.Equal((3, 2), (PlayerPrefs.GetInt("coins"), PlayerPrefs.GetInt("topscore")));
	}

	[Fact]
	public void GoatThatHopsOffAFallingBlockInTimeLives()
	{
		// Jumping on to (2, 0) before the second passes leaves the goat alive when (1, 0) drops.
		Put(1, 0, true);
		Put(2, 0, false);
		Program.Play("600 300");
		Program.Play("600 300");
		Program.Play("");
		Assert.Equal(0, goat.mapInt[1, 0]);
		Assert.False(goat.dead);
	}

	[Theory]
	[InlineData(3, 5)]
	[InlineData(7, 7)]
	public void JumpOffTheFieldKillsAndSavesTheBestOnlyWhenBeaten(int count, int best)
	{
		// Saved best 5; "200 50" from (0, 0) aims at cell (-1, 0), off the field. Count 3 keeps 5,
		// count 7 replaces it; coins are saved either way.
		PlayerPrefs.SetInt("topscore", 5);
		goat.score.count = count;
		goat.score.coin_count = 2;
		Program.Play("200 50");
		Assert.True(goat.dead);
		Assert.False(goat.rigidbody.isKinematic);
		// Play stops once the goat's body is no longer kinematic, more than 0.1 s after the jump
		// began.
		Assert.True(Time.time - goat.startTime > 0.1f);
		Assert.Equal((2, best), (PlayerPrefs.GetInt("coins"), PlayerPrefs.GetInt("topscore")));
	}

	[Fact]
	public void JumpIntoAnEmptyCellKills()
	{
		// mapInt decides: the Cube still sits in map[1, 0], yet the jump there kills.
		goat.mapInt[1, 0] = 0;
		Program.Play("600 300");
		Assert.True(goat.dead);
	}

	/// <summary>
	/// True when one key is held and the other goes down this frame, in either order; holding and
	/// pressing LeftArrow alone gives false, as RightArrow is not held.
	/// </summary>
	[Theory]
	[InlineData(KeyCode.LeftArrow, KeyCode.RightArrow, true)]
	[InlineData(KeyCode.RightArrow, KeyCode.LeftArrow, true)]
	[InlineData(KeyCode.LeftArrow, KeyCode.LeftArrow, false)]
	public void KeyCombinationWantsOneKeyDownWhileTheOtherIsHeld(KeyCode held, KeyCode down, bool expected)
	{
		Input.keys = new List<KeyCode> { held, down };
		Input.keysDown = new List<KeyCode> { down };
		Assert.Equal(expected, goat.KeyCombination(KeyCode.LeftArrow, KeyCode.RightArrow));
	}

	[Fact]
	public void ScoreLoadsSavedValuesAndShowsTheLiveBest()
	{
		// Saved before the reload so Score's Start reads them; setting count to 12 beats the saved
		// 9, and the next frame shows 12 as the best.
		PlayerPrefs.SetInt("coins", 4);
		PlayerPrefs.SetInt("topscore", 9);
		Application.LoadLevel(0);
		Engine.Frame(Program.frame);
		Score score = Program.score;
		Assert.Equal(("0", "4", "Best: 9"), (score.count_text.text, score.coin_text.text, score.top_text.text));
		score.count = 12;
		Engine.Frame(Program.frame);
		Assert.Equal(("12", "Best: 12"), (score.count_text.text, score.top_text.text));
	}

	[Fact]
	public void CoinOnTheLandingCellSpinsHidesAndCountsOnceAfterAWait()
	{
		// Other coins are taken away so this one is alone; it sits one above the block at (1, 0),
		// and its counter is set by hand as the scene's coins have theirs.
		Engine.objects.RemoveAll(thing => thing.GetComponent(typeof(Coin)) != null);
		Put(1, 0, false);
		GameObject coin = (GameObject)Object.Instantiate(goat.coinPrefab, new Vector3(1, 2, 0), Quaternion.identity);
		((Coin)coin.GetComponent(typeof(Coin))).counter = goat.score;
		Program.Play("600 300");
		float angle = coin.transform.rotation.eulerAngles.y;
		// Forty frames after the trigger the coin has turned but is not yet counted.
		for (int i = 0; i < 40; i++)
		{
			Engine.Frame(Program.frame);
		}
		Assert.Equal(0, goat.score.coin_count);
		Assert.True(coin.transform.rotation.eulerAngles.y > angle);
		Program.Play("");
		// A second trigger after the wait still counts the coin only once, and it ends hidden with
		// 1 coin saved.
		coin.SendMessage("OnTriggerEnter", goat.gameObject.GetComponent(typeof(Collider)));
		Program.Play("");
		Assert.False(coin.renderer.enabled);
		Assert.Equal((1, 1), (goat.score.coin_count, PlayerPrefs.GetInt("coins")));
	}

	[Fact]
	public void CoinIgnoresOtherTags()
	{
		// A trigger from a Rock-tagged object leaves the coin shown and uncounted, even after a
		// second.
		Coin coin = All<Coin>()[0];
		coin.gameObject.SendMessage("OnTriggerEnter", Tagged("Rock"));
		Program.Play("");
		Assert.True(coin.renderer.enabled);
		Assert.Equal(0, goat.score.coin_count);
	}

	[Fact]
	public void MainPrintsEachMoveAndStartsANewFieldAfterADeath()
	{
		PlayerPrefs.SetInt("coins", 2);
		StringWriter output = new StringWriter();
		System.Console.SetOut(output);
		// "200 50" jumps off the field to cell (-1, 0) and dies; Main then fires the reset
		// trigger, which loads scene 0 again, so the empty line's one-second wait prints a fresh
		// goat on (0, 0). Coins stay 2 and the best stays 0 since the count was 0.
		System.Console.SetIn(new StringReader("200 50\n\n"));
		Program.Main();
		Assert.Equal("count 0, coins 2, Best: 0, cell -1 0, dead\ncount 0, coins 2, Best: 0, cell 0 0\n", output.ToString().Replace("\r", ""));
	}
}
