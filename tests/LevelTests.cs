/*
 * Checks the level's trigger volumes, the proximity and billboard scripts, item spawning and
 * footstep logging. Volume places a script on a size-2 trigger ten units along +x. Move puts a
 * collider into that trigger, or at the origin to leave it, then runs one frame. Level loads are
 * read from Application.requestedLevel as strings, and a Crate walker shows that only the Player
 * tag triggers.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class LevelTests : SceneTest
{
	static GameObject Volume<T>() where T : Component, new()
	{
		var volume = Obj(typeof(T).Name, Vector3.right * 10);
		volume.AddComponent<T>();
		// Size 2 spans one unit each way from x 10, so the origin lies well outside.
		Box(volume, true, 2);
		return volume;
	}

	// Moves an object into the volume (or elsewhere) and runs a frame.
	static void Move(Collider who, GameObject to)
	{
		who.transform.position = to ? to.transform.position : Vector3.zero;
		Step();
	}

	/// <summary>
	/// The walker's name and tag are the same, and its solid box is what meets the trigger.
	/// </summary>
	static Collider Walker(string tag) => Box(Obj(tag, tag: tag));

	[Fact]
	public void DeathVolumeReloadsTheLevelForThePlayerOnly()
	{
		var volume = Volume<DeathVolume>();
		Application.loadedLevel = 2;
		Step();
		Move(Walker("Crate"), volume);
		Assert.Null(Application.requestedLevel);
		Move(Walker("Player"), volume);
		// The loaded level 2 comes back as the string "2", so the current level is reloaded.
		Assert.Equal("2", Application.requestedLevel);
	}

	[Fact]
	public void NextLevelLoadsTheFollowingLevelForThePlayerOnly()
	{
		var volume = Volume<NextLevel>();
		Application.loadedLevel = 2;
		Move(Walker("Crate"), volume);
		Assert.Null(Application.requestedLevel);
		Move(Walker("Player"), volume);
		// One past the loaded level 2.
		Assert.Equal("3", Application.requestedLevel);
	}

	[Fact]
	public void GameCrashLoadsLevelZeroOnThePlayersFirstEntry()
	{
		var volume = Volume<GameCrash>();
		var player = Walker("Player");
		Move(Walker("Crate"), volume);
		Assert.Null(Application.requestedLevel);
		Move(player, volume);
		Assert.Equal("0", Application.requestedLevel);
		// Cleared so that a second request would show; leaving and re-entering asks for nothing
		// more.
		Application.requestedLevel = null;
		Move(player, null);
		Move(player, volume);
		Assert.Null(Application.requestedLevel);
	}

	[Fact]
	public void TeleporterMovesWhatEntersToItsExit()
	{
		var volume = Volume<TeleporterSystem_v1>();
		Obj("Exit", new Vector3(5, 6, 7), volume);
		var crate = Walker("Crate");
		Move(crate, volume);
		Assert.Equal(new Vector3(5, 6, 7), crate.transform.position);
	}

	[Fact]
	public void NoiseTriggerSwitchesThePlayersNoiseWhileInside()
	{
		var volume = Volume<NoiseTrigger1>();
		var player = Walker("Player");
		var noise = Add<NoiseAndGrain>("FirstPersonCharacter", default, player.gameObject);
		var glitch = noise.gameObject.AddComponent<NoiseAndGrainB>();
		// Both start off, so the entering frame has to switch them on.
		noise.enabled = glitch.enabled = false;
		Move(player, volume);
		Assert.True(noise.enabled && glitch.enabled);
		Move(player, null);
		Assert.False(noise.enabled || glitch.enabled);
	}

	[Fact]
	public void PanelNearbyShowsItsCanvasWithinFiveUnits()
	{
		var canvas = Add<Canvas>("Panel");
		canvas.gameObject.AddComponent<PanelNearby>();
		// This object is untagged, so only its name ties it to the panel; 4 units is inside five,
		// and 6 is outside.
		var player = Obj("Player", Vector3.forward * 4);
		Step();
		Assert.True(canvas.enabled);
		player.transform.position = Vector3.forward * 6;
		Step();
		Assert.False(canvas.enabled);
	}

	[Fact]
	public void ElementBillboardFacesThePlayerOrAway()
	{
		Obj("Player", new Vector3(3, 0, 4));
		var billboard = Add<ElementBillboard>("Sprite");
		Step();
		// The player at (3,0,4) is 5 away, so facing it gives (0.6, 0, 0.8); Inverted flips the
		// sign.
		Assert.Equal(new Vector3(0.6f, 0, 0.8f), billboard.transform.forward);
		billboard.Inverted = true;
		Step();
		Assert.Equal(new Vector3(-0.6f, 0, -0.8f), billboard.transform.forward);
	}

	[Fact]
	public void ItemSpawnDropsAnItemAtOnceThenEveryRespawnTime()
	{
		var spawn = Add<ItemSpawn>("Spawn", new Vector3(1, 2, 3));
		(spawn.Items, spawn.RespawnTime) = (new[] { Prefab("Item") }, 1);
		Step();
		Assert.Equal(new Vector3(1, 2, 3), GameObject.Find("Item(Clone)").transform.position);
		// Three more frames make 0.75 s since the first drop and still one item; the fourth
		// reaches RespawnTime 1 and drops the second.
		Step(3);
		Assert.Equal(1, Count("Item(Clone)"));
		Step();
		Assert.Equal(2, Count("Item(Clone)"));
	}

	[Theory]
	[InlineData(MaterialFootstepColl.MaterialType.Grass, "Stepping on GRASS\n")]
	[InlineData(MaterialFootstepColl.MaterialType.None, "")]
	public void MaterialFootstepLogsTheSurfaceAndMirrorsTheMaterials(MaterialFootstepColl.MaterialType type, string log)
	{
		var renderer = Add<MeshRenderer>("Floor");
		renderer.materials = new[] { new Material(), new Material() };
		renderer.gameObject.AddComponent<MaterialFootstepColl>().CurrentMaterial = type;
		var console = new StringWriter();
		// Console output is captured for this one step, then standard output is restored so later
		// tests write normally.
		System.Console.SetOut(console);
		Step();
		System.Console.SetOut(new StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
		// Carriage returns are dropped so the check holds for either line ending; None logs
		// nothing.
		Assert.Equal(log, console.ToString().Replace("\r", ""));
		Assert.Equal(renderer.materials, renderer.GetComponent<MaterialFootstepColl>().Materials);
	}
}
