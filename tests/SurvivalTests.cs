/*
 * Tests the survival lobby, its saved best scores, the wave rules, the start button and the item
 * spawner. Rules builds the Enemies holder with its HUD texts, a leech spawn point at x 9 and a
 * shooter spawn point at x −9, the enemy prefabs and a one-second grace time. Wave counts the
 * clones of each kind, and ClearWave destroys every enemy and runs three frames, one short of the
 * grace time. Best scores go through PlayerPrefs, in the temporary file each test gets.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SurvivalTests : SceneTest
{
	[Fact]
	public void LobbyShowsLevelOneAndStartsLevelsWithAClick()
	{
		var data = new[] { "Level_Locked", "Level_1", "Level_2", "Level_3" }.Select(n => Obj(n)).ToArray();
		var lobby = Add<SurvivalModeLobby>("Lobby");
		lobby.ClickSound = Add<AudioSource>("Click");
		Step();
		// The first frame shows only Level_1's data.
		Assert.Equal(new[] { false, true, false, false }, data.Select(d => d.activeSelf));
		foreach (var (start, level) in new (System.Action, string)[] { (lobby.StartLevelOne, "Derelict_Survival_1"), (lobby.StartLevelTwo, "Derelict_Survival_2"), (lobby.StartLevelThree, "Derelict_Survival_3"), (lobby.MainMenu, "0") })
		{
			start();
			Assert.Equal(level, Application.requestedLevel);
		}
		// The click plays on a level start or on the return to the menu.
		Assert.True(lobby.ClickSound.isPlaying);
		lobby.LevelLocked(true);
		lobby.Level01_Toggle(false);
		lobby.Level02_Toggle(true);
		lobby.Level03_Toggle(true);
		// Each toggle sets its own object's activity directly.
		Assert.Equal(new[] { true, false, true, true }, data.Select(d => d.activeSelf));
	}

	[Fact]
	public void LobbyScoringShowsTheSavedBestsOfTheSelectedLevel()
	{
		PlayerPrefs.SetInt("Survival_2_MaxScore", 7);
		PlayerPrefs.SetInt("Survival_2_MaxWave", 3);
		var scoring = Add<SurvivalLobbyScoring>("Scores");
		var score = Add<Text>("HighestScore", default, scoring.gameObject);
		var wave = Add<Text>("MaxWave", default, scoring.gameObject);
		scoring.sel_level = SurvivalLobbyScoring.Level.two;
		// Level two reads the saved 7 and 3; level three has nothing saved and shows zeros.
		Step();
		Assert.Equal(("7", "3"), (score.text, wave.text));
		scoring.sel_level = SurvivalLobbyScoring.Level.three;
		Step();
		Assert.Equal(("0", "0"), (score.text, wave.text));
	}

	// The survival rules on Enemies, with their HUD, spawn points and enemy prefabs.
	static SurvivalModeRules Rules()
	{
		var enemies = Obj("Enemies");
		enemies.AddComponent<AudioSource>();
		Add<Text>("Panel/Score/ScoreCount", default, enemies);
		Add<Text>("Panel/Waves/WaveCount", default, enemies);
		Obj("LeechSpawn", Vector3.right * 9, tag: "LeechEnemySpawn");
		Obj("ShooterSpawn", Vector3.right * -9, tag: "ShooterEnemySpawn");
		var rules = enemies.AddComponent<SurvivalModeRules>();
		rules.LeechEnemy = Prefab("Leech", "Enemy");
		rules.ShooterEnemy = Prefab("Shooter", "Enemy");
		rules.GraceTime = 1;
		return rules;
	}

	/// <summary>
	/// The text is found by its bare name, so only one object may carry that name.
	/// </summary>
	static string Hud(string path) => GameObject.Find(path).GetComponent<Text>().text;

	static int[] Wave() => new[] { "Leech(Clone)", "Shooter(Clone)" }.Select(n => GameObject.FindGameObjectsWithTag("Enemy").Count(g => g.name == n)).ToArray();

	static void ClearWave()
	{
		foreach (var enemy in GameObject.FindGameObjectsWithTag("Enemy"))
			Object.Destroy(enemy);
		// Three frames, 0.75 s, stay under the one-second grace time, so a cleared field stays
		// empty until the next Step.
		Step(3);
	}

	[Fact]
	public void StartSurvivalEnablesTheRulesAndLocksItsButton()
	{
		var rules = Rules();
		rules.enabled = false;
		var start = Add<StartSurvival>("Start");
		var button = Add<Button>("Panel/Button", default, start.gameObject);
		var deactivated = Obj("PanelDeactivated", default, start.gameObject);
		deactivated.SetActive(false);
		Step();
		// Disabled rules spawn nothing.
		Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
		start.StartSimulation();
		Step();
		Assert.Equal((true, false, true), (rules.enabled, button.enabled, deactivated.activeSelf));
		// One frame after the start, the first wave of 18 leeches is out.
		Assert.Equal(new[] { 18, 0 }, Wave());
	}

	[Fact]
	public void SurvivalRulesSpawnWavesAfterTheGraceTime()
	{
		Rules();
		Step();
		Assert.Equal(new[] { 18, 0 }, Wave());
		// Every leech of the first wave stands on the leech spawn point.
		Assert.All(GameObject.FindGameObjectsWithTag("Enemy"), e => Assert.Equal(Vector3.right * 9, e.transform.position));
		Assert.Equal("1", Hud("WaveCount"));
		Step(8);
		Assert.Equal("1", Hud("WaveCount"));
		// Killing one of eighteen does not end the wave.
		Object.Destroy(GameObject.FindGameObjectsWithTag("Enemy").First());
		Step(8);
		Assert.Equal("1", Hud("WaveCount"));
		ClearWave();
		Assert.Equal(new[] { 0, 0 }, Wave());
		// The fourth frame after clearing completes the grace time and starts wave 2.
		Step();
		Assert.Equal("2", Hud("WaveCount"));
		Assert.Equal(new[] { 18, 0 }, Wave());
		ClearWave();
		Step();
		// Wave 3 is the first to bring shooters: 16 leeches and 4 shooters.
		Assert.Equal(new[] { 16, 4 }, Wave());
		ClearWave();
		Step();
		ClearWave();
		Step();
		// Wave 4 goes unchecked; wave 5 has 10 leeches and 6 shooters.
		Assert.Equal("5", Hud("WaveCount"));
		Assert.Equal(new[] { 10, 6 }, Wave());
	}

	[Fact]
	public void SurvivalRulesCountKillsAndKeepTheBestPerLevel()
	{
		var rules = Rules();
		// The leech prefab becomes a Foe with health, parked under the inactive prefab holder so
		// its clones can be killed; its death effect is the shooter prefab.
		var leech = Foe(Vector3.zero);
		leech.DeathEffect = rules.ShooterEnemy;
		leech.transform.parent = rules.ShooterEnemy.transform.parent;
		rules.LeechEnemy = leech.gameObject;
		Add<Canvas>("SurvivalModeUI");
		Add<AudioSource>("Enemy Explosion");
		Step(2);
		// Setting health to zero kills the first two clones.
		foreach (var foe in GameObject.FindGameObjectsWithTag("Enemy").Take(2))
			foe.GetComponent<EnemyHealth>().EnemyCurHealth = 0;
		Step(2);
		Assert.Equal("2", Hud("ScoreCount"));
		// Two kills in wave 1 are saved as the level 1 bests.
		Assert.Equal((2, 1), (PlayerPrefs.GetInt("Survival_1_MaxScore"), PlayerPrefs.GetInt("Survival_1_MaxWave")));
		// A new run keeps the saved best, which its lower score does not overwrite.
		var path = PlayerPrefs.path;
		// The file path is kept across the reset, so the new run reads the same saved file.
		Engine.Reset();
		PlayerPrefs.path = path;
		rules = Rules();
		Step(2);
		// The new run starts at score 0, and the saved 2 stays.
		Assert.Equal(("0", 2), (Hud("ScoreCount"), PlayerPrefs.GetInt("Survival_1_MaxScore")));
		rules.CurrentLevelOpened = SurvivalModeRules.Level.two;
		Step();
		// Switching to level two saves under its own keys: score 0, wave 1.
		Assert.Equal((0, 1), (PlayerPrefs.GetInt("Survival_2_MaxScore"), PlayerPrefs.GetInt("Survival_2_MaxWave")));
	}

	[Fact]
	public void SurvivalItemSpawnWaitsForAnEmptyField()
	{
		var spawn = Add<SurvivalItemSpawn>("Spawn");
		(spawn.Items, spawn.RespawnTime) = (new[] { Prefab("Item") }, 1);
		var foe = Obj("Foe", tag: "Enemy");
		// Eight frames, twice the RespawnTime, bring no item while an enemy lives.
		Step(8);
		Assert.Null(GameObject.Find("Item(Clone)"));
		Object.Destroy(foe);
		Step(2);
		Assert.True(GameObject.Find("Item(Clone)"));
		// Three more frames bring a second item.
		Step(3);
		Assert.Equal(2, Count("Item(Clone)"));
	}
}
