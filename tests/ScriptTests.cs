/*
 * Runs each remaining script alone on its own object in an emptied scene. The constructor drops
 * live objects, waiting coroutines and touches left by other tests; prefabs come from Program's
 * helpers, which keep them out of the scene. Each test runs one or two frames so Start and Update
 * have run, then checks transforms, body velocity, material properties or scene loads.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The other scripts, each on an object of its own in an empty scene.
/// </summary>
public class ScriptTests
{
	public ScriptTests()
	{
		Engine.objects.Clear();
		Engine.waiting.Clear();
		Input.touches = new Touch[0];
	}

	/// <summary>
	/// The renderer's one material is shared, so a script that writes through renderer.material
	/// changes only its own copy.
	/// </summary>
	private static T Painted<T>(Material material) where T : Component, new()
	{
		GameObject thing = new GameObject(typeof(T).Name);
		thing.AddComponent<Renderer>().sharedMaterials = new Material[] { material };
		return thing.AddComponent<T>();
	}

	[Fact]
	public void LevelWalksOutAThousandBlocksAroundTheOrigin()
	{
		// Block and coin prefabs are out of the scene, so All<Cube> sees only the placed blocks.
		Level level = new GameObject("Level").AddComponent<Level>();
		level.blockPrefab = Program.Block(false);
		level.fallingBlock = Program.Block(true);
		level.coinPrefab = Program.Prefab("Coin", 1);
		level.coinPrefab.AddComponent<Coin>();
		Engine.Frame(Program.frame);
		HashSet<(float, float)> cells = new HashSet<(float, float)>();
		foreach (Cube cube in GoatTests.All<Cube>())
		{
			Vector3 position = cube.transform.position;
			// Each block fills a new cell inside -50 to 49 on both axes, falling ones at height
			// 0.4, and the 1000 of them leave the origin empty; the level itself turns 45 degrees
			// about y.
			Assert.True(cells.Add((position.x, position.z)));
			Assert.InRange(position.x, -50f, 49f);
			Assert.InRange(position.z, -50f, 49f);
			Assert.Equal(cube.isFallingBlock ? 0.4f : 0f, position.y);
			Assert.Same(level.transform, cube.transform.parent);
		}
		Assert.Equal(1000, cells.Count);
		Assert.DoesNotContain((0f, 0f), cells);
		Assert.Equal(45f, level.transform.rotation.eulerAngles.y);
	}

	[Fact]
	public void QBertLevelBuildsATenByTenStaircase()
	{
		QBertLevel level = new GameObject("QBert").AddComponent<QBertLevel>();
		level.blockPrefab = Program.Block(false);
		Engine.Frame(Program.frame);
		// Every live Cube must be one of the map's blocks at (i, i + j, j).
		int blocks = 0;
		for (int i = 0; i < 10; i++)
		{
			for (int j = 0; j < 10; j++)
			{
				if (level.map[i, j] != null)
				{
					blocks++;
					Assert.Equal(new Vector3(i, i + j, j), level.map[i, j].transform.position);
					Assert.Same(level.transform, level.map[i, j].transform.parent);
				}
			}
		}
		Assert.Equal(blocks, GoatTests.All<Cube>().Count);
	}

	[Fact]
	public void PistonMovesOnlyAfterThePlayerHitsIt()
	{
		Piston piston = new GameObject("Piston").AddComponent<Piston>();
		piston.movingPiston = new GameObject("Rod");
		// A Rock collision leaves the rod at the origin; a Player one moves it on the next frame.
		piston.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = GoatTests.Tagged("Rock") });
		Engine.Frame(Program.frame);
		Assert.Equal(Vector3.zero, piston.movingPiston.transform.position);
		piston.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = GoatTests.Tagged("Player") });
		Engine.Frame(Program.frame);
		Assert.NotEqual(Vector3.zero, piston.movingPiston.transform.position);
	}

	[Fact]
	public void ResetLevelLoadsSceneZeroForThePlayerOnly()
	{
		int loads = 0;
		// The counting builder stands in for scene 0, so a load shows up as a count and no scene
		// is built.
		Engine.levels[0] = () => loads++;
		ResetLevel reset = new GameObject("Reset").AddComponent<ResetLevel>();
		reset.gameObject.SendMessage("OnTriggerEnter", GoatTests.Tagged("Rock"));
		Assert.Equal(0, loads);
		reset.gameObject.SendMessage("OnTriggerEnter", GoatTests.Tagged("Player"));
		Assert.Equal(1, loads);
	}

	[Fact]
	public void RollerPushesByTheDragOffset()
	{
		Roller roller = new GameObject("Ball").AddComponent<Roller>();
		Rigidbody body = roller.gameObject.AddComponent<Rigidbody>();
		Input.touches = new Touch[] { new Touch { position = new Vector2(100f, 100f) } };
		Engine.Frame(Program.frame);
		Input.touches = new Touch[] { new Touch { position = new Vector2(200f, 120f) } };
		Engine.Frame(Program.frame);
		Assert.Equal(15f, body.velocity.x, 3);
		Assert.Equal(3f, body.velocity.z, 3);
	}

	[Fact]
	public void ScrollCloudsOffsetsTheTextureByTime()
	{
		ScrollClouds clouds = Painted<ScrollClouds>(new Material());
		Engine.Frame(Program.frame);
		// Time.time keeps running across tests, so the expected offset reads it after the frame:
		// 0.01 of the elapsed time on x.
		Assert.Equal(new Vector2(Time.time * 0.01f, 0f), clouds.renderer.material.properties["_MainTex"]);
	}

	[Fact]
	public void SpinnerTurnsSpeedDegreesAboutZEachFrame()
	{
		Spinner spinner = new GameObject("Spinner").AddComponent<Spinner>();
		spinner.speed = 5f;
		// Two frames at speed 5 give 10 degrees about z, a turn per frame that the frame time does
		// not scale.
		Engine.Frame(Program.frame);
		Engine.Frame(Program.frame);
		Assert.Equal(new Vector3(0f, 0f, 10f), spinner.transform.rotation.eulerAngles);
	}

	[Fact]
	public void ShaderbreakSetsOnlyItsOwnMaterialsFloat()
	{
		Material shared = new Material();
		shaderbreak part = Painted<shaderbreak>(shared);
		part.paramString = "_Break";
		Spinner other = Painted<Spinner>(shared);
		// Both renderers share one material; only the shaderbreak renderer's own copy gets _Break,
		// and neither the other copy nor the shared material does.
		Engine.Frame(Program.frame);
		Assert.Equal(1f, part.renderer.material.properties["_Break"]);
		Assert.False(other.renderer.material.properties.ContainsKey("_Break"));
		Assert.Empty(shared.properties);
	}
}
