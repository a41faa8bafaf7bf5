/*
 * Drives the enemy behaviours through small scenes built with the SceneTest helpers, stepping the
 * engine in 0.25-second frames and checking state, speed, position and the player's health after
 * each burst. Ai and Seer set up an enemy at the origin beside a waypoint, with the player parked
 * 30 units off. Approach then puts the player four units in front, so the chase can be traced
 * frame by frame. Later tests cover enemy health, spawning and the left-count text. A destroyed
 * object or component is checked by its false truth value.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnemyTests : SceneTest
{
	// An enemy of the given variant at the origin, a waypoint 20 units away and the player far off.
	static AdvancedAI Ai(AdvancedAI.EnemyType variant, out PlayerHealth player)
	{
		player = Player(new Vector3(0, 0, -30));
		Obj("Waypoint", Vector3.right * 20, tag: "Waypoint1");
		var foe = Foe(Vector3.zero).gameObject;
		Obj("BODY", default, foe);
		// A trigger of size 10 reaches five units out from the enemy, so the four-unit Approach
		// lies inside it and the start at -30 does not; the solid box from Foe stays as well.
		Box(foe, true, 10);
		foe.AddComponent<NavMeshAgent>();
		var ai = foe.AddComponent<AdvancedAI>();
		ai.EnemyVariant = variant;
		ai.WIndex = 1;
		ai.PatrolSpeed = 2;
		ai.ChaseSpeed = 3;
		ai.ShootingDistance = ai.BloodSuckingDistance = 3;
		ai.KamikazeDistance = 2;
		return ai;
	}

	// The player steps inside the detection trigger, four units away; the enemy closes in.
	static void Approach(AdvancedAI ai, PlayerHealth player, int frames)
	{
		player.transform.position = ai.transform.position + Vector3.forward * 4;
		Step(frames);
	}

	[Theory]
	[InlineData(AdvancedAI.EnemyType.Shooter)]
	[InlineData(AdvancedAI.EnemyType.Kamikaze)]
	[InlineData(AdvancedAI.EnemyType.BloodSucker)]
	public void AdvancedAIPatrolsChasesAndGoesBack(AdvancedAI.EnemyType variant)
	{
		var ai = Ai(variant, out var player);
		var agent = ai.GetComponent<NavMeshAgent>();
		// Two frames at patrol speed 2 cover 2 × 0.5 s = 1 unit toward the waypoint on +x, hence
		// Vector3.right below.
		Step(2);
		Assert.Equal((AdvancedAI.State.PATROL, 2f), (ai.state, agent.speed));
		Assert.Equal(Vector3.right, ai.transform.position);
		Approach(ai, player, 1);
		Assert.Equal((AdvancedAI.State.CHASE, 3f), (ai.state, agent.speed));
		// From (1,0,0) the player at (1,0,4) is 4 away; one frame at chase speed 3 closes 0.75,
		// leaving 3.25 to three decimals.
		Assert.Equal(3.25f, Vector3.Distance(ai.transform.position, player.transform.position), 3);
		// Thirty units behind is outside the size-10 trigger, and one frame is enough to drop back
		// to patrol at speed 2.
		player.transform.position = Vector3.forward * -30;
		Step();
		Assert.Equal((AdvancedAI.State.PATROL, 2f), (ai.state, agent.speed));
	}

	[Fact]
	public void ShooterStopsAndFiresItsTurretInRange()
	{
		var ai = Ai(AdvancedAI.EnemyType.Shooter, out var player);
		// The path reuses the BODY child made in Ai and adds TURRET under it, two units up.
		var turret = Add<ScoutWeapon>("BODY/TURRET", Vector3.up * 2, ai.gameObject);
		turret.BulletPrefab = Prefab("Shot");
		Step();
		Approach(ai, player, 1);
		// One patrol frame moved the enemy 0.5, and the approach frame closed the gap to 3.25,
		// still past ShootingDistance 3, so the turret stays off.
		Assert.False(turret.enabled);
		Step(3);
		Assert.Equal((AdvancedAI.State.IDLE, 0f, true), (ai.state, ai.GetComponent<NavMeshAgent>().speed, turret.enabled));
		// The shot's forward is compared with the direction from the shot itself to the player.
		var shot = GameObject.Find("Shot(Clone)").transform;
		Assert.Equal((player.transform.position - shot.position).normalized, shot.forward);
		var health = ai.GetComponent<EnemyHealth>();
		Assert.Equal((10, 20, 40), (health.RifleHealthDamage, health.SniperHealthDamage, health.HeavyHealthDamage));
		// At 4.5 units the player is beyond ShootingDistance 3 yet inside the trigger, and one
		// frame turns the turret off again.
		player.transform.position = ai.transform.position + Vector3.forward * 4.5f;
		Step();
		Assert.False(turret.enabled);
	}

	[Fact]
	public void KamikazeExplodesOnThePlayerOnce()
	{
		var ai = Ai(AdvancedAI.EnemyType.Kamikaze, out var player);
		ai.ExplosionEffect = Prefab("Boom");
		Step();
		// At 0.75 per frame the gap runs 3.25, 2.5 and then 1.75. The player is still whole after
		// these three frames, and the blast lands on the fourth.
		Approach(ai, player, 3);
		Assert.Equal(100, player.CurHealth);
		Step();
		Assert.Equal(88, player.CurHealth);
		// The enemy is destroyed with its own blast, so the component tests false while the Boom
		// clone remains.
		Assert.False(ai);
		Assert.True(GameObject.Find("Boom(Clone)"));
	}

	[Fact]
	public void BloodSuckerDrainsThePlayerEveryAttackTime()
	{
		var ai = Ai(AdvancedAI.EnemyType.BloodSucker, out var player);
		ai.attackTime = 1;
		Step();
		Approach(ai, player, 3);
		// Each bite takes 5. With attackTime 1 and 0.25-second frames, bites come four frames
		// apart: the next lands within three frames, the following three add none, and the fourth
		// frame does.
		Assert.Equal(95, player.CurHealth);
		Step(3);
		Assert.Equal(90, player.CurHealth);
		Step(3);
		Assert.Equal(90, player.CurHealth);
		Step();
		Assert.Equal(85, player.CurHealth);
		var health = ai.GetComponent<EnemyHealth>();
		// The blood sucker's weapon damages differ from the shooter's 10, 20 and 40 checked above.
		Assert.Equal((20, 50, 100), (health.RifleHealthDamage, health.SniperHealthDamage, health.HeavyHealthDamage));
	}

	[Fact]
	public void EnemyAIClosesInAndStrikesOnlyInFront()
	{
		var player = Player(Vector3.forward * 6);
		var agent = Add<NavMeshAgent>("Enemy");
		var ai = agent.gameObject.AddComponent<EnemyAI>();
		(ai.moveSpeed, ai.MaxDetectionDistance, ai.ClosestDistance, ai.AttackDistance, ai.attackTime) = (2, 10, 2, 3, 1);
		// Eight frames at speed 2 carry the enemy from z 0 to z 4, which is ClosestDistance 2
		// short of the player at z 6; no blow has landed yet.
		Step(8);
		Assert.Equal(100, player.CurHealth);
		Assert.Equal(2f, agent.speed);
		Step();
		// On the ninth frame it stops and strikes once for 10.
		Assert.Equal((0f, 90f), (agent.speed, player.CurHealth));
		Assert.Equal(Vector3.forward * 4, agent.transform.position);
		// z 2 is two units behind the enemy at z 4, within AttackDistance 3, yet four frames (one
		// attackTime) bring no blow.
		player.transform.position = Vector3.forward * 2;
		Step(4);
		Assert.Equal(90, player.CurHealth);
	}

	// An enemy with sight: a waypoint 20 units to the right, the player far off.
	static NavMeshAgent Seer<T>(out PlayerHealth player) where T : Component, new()
	{
		player = Player(new Vector3(0, 0, -30));
		Obj("Waypoint", Vector3.right * 20, tag: "Waypoint");
		var foe = Foe(Vector3.zero).gameObject;
		foe.AddComponent<Animation>();
		foe.AddComponent<T>();
		return foe.AddComponent<NavMeshAgent>();
	}

	[Fact]
	public void EnemySightChasesWithinDetectionDistanceElsePatrols()
	{
		var agent = Seer<EnemySight>(out var player);
		var sight = agent.GetComponent<EnemySight>();
		(sight.self, sight.Player, sight.MaxDetectionDistance) = (agent.transform, player.gameObject, 10);
		// The player 30 units off is past MaxDetectionDistance 10, so the enemy walks toward the
		// waypoint at 0.5.
		Step();
		Assert.True(agent.GetComponent<Animation>().IsPlaying("walk"));
		Assert.Equal((EnemySight.State.PATROL, 0.5f, Vector3.right * 20), (sight.state, agent.speed, agent.destination));
		// Five units is within 10, and one frame switches to running, speed 1 and the player's
		// position as destination.
		player.transform.position = Vector3.forward * 5;
		Step();
		Assert.True(agent.GetComponent<Animation>().IsPlaying("run"));
		Assert.Equal((EnemySight.State.CHASE, 1f, Vector3.forward * 5), (sight.state, agent.speed, agent.destination));
	}

	[Fact]
	public void EnemyCameraSightChasesThePlayerInView()
	{
		var agent = Seer<EnemyCameraSight>(out var player);
		var sight = agent.GetComponent<EnemyCameraSight>();
		(sight.Player, sight.EnemyCamera) = (player.gameObject, Add<Camera>("Eye", default, agent.gameObject));
		// The player at z -30 leaves the enemy patrolling for two frames.
		Step(2);
		Assert.Equal(EnemyCameraSight.State.PATROL, sight.state);
		// Six units along the eye camera's forward puts the player straight ahead of it.
		player.transform.position = agent.transform.position + sight.EnemyCamera.transform.forward * 6;
		Step(2);
		Assert.True(agent.GetComponent<Animation>().IsPlaying("run"));
		Assert.Equal((EnemyCameraSight.State.CHASE, player.transform.position), (sight.state, agent.destination));
	}

	[Fact]
	public void KamikazeStrikesOnlyCloseInFront()
	{
		// The target set in the inspector is close in front, the player farther: the player's distance counts.
		var player = Player(Vector3.forward * 3);
		var bomber = Add<kamikaze>("Kamikaze");
		bomber.target = Obj("Dummy", Vector3.forward);
		Step();
		Assert.Equal(100, player.CurHealth);
		// Two units behind the bomber, two seconds pass with no strike, so nearness alone is not
		// enough.
		player.transform.position = Vector3.forward * -2;
		Step(8);
		Assert.Equal(100, player.CurHealth);
		player.transform.position = Vector3.forward * 2;
		// Two units in front, the bomber strikes for 50 and destroys itself.
		Step(8);
		Assert.Equal(50, player.CurHealth);
		Assert.False(bomber);
	}

	[Fact]
	public void EnemyHealthTakesProjectilesColoursAndDiesOnce()
	{
		var foe = Foe(Vector3.zero);
		(foe.RifleHealthDamage, foe.SniperHealthDamage, foe.HeavyHealthDamage) = (10, 20, 30);
		foe.DeathEffect = Prefab("Wreck");
		var explosion = Add<AudioSource>("Enemy Explosion");
		Add<Canvas>("SurvivalModeUI");
		SurvivalModeRules.CurrentScore = 0;
		var bar = GameObject.Find("EnemyHealthBarFill").GetComponent<Image>();
		// Each projectile sits at the origin inside the foe's solid box, so all four meet it in
		// the same frame.
		foreach (var tag in new[] { "Rifle Projectile", "Sniper Projectile", "Heavy Projectile", "Projectile" })
			Box(Obj(tag, tag: tag));
		Step();
		// A health of 40 with a fill of 0.4 matches a full 100 less 10 + 20 + 30; the plain
		// Projectile tag takes nothing here.
		Assert.Equal(40, foe.EnemyCurHealth);
		Assert.Equal((0.4f, new Color32(174, 167, 112, 255)), (bar.fillAmount, bar.color));
		// One more heavy hit leaves 10 and the bar takes its third colour; the foe lives, so there
		// is no explosion yet.
		Box(Obj("Heavy", tag: "Heavy Projectile"));
		Step();
		Assert.Equal(new Color32(174, 112, 112, 255), bar.color);
		Assert.False(explosion.isPlaying);
		// Two killing hits in one step: one death.
		Box(Obj("Heavy", tag: "Heavy Projectile"));
		Box(Obj("Heavy", tag: "Heavy Projectile"));
		// Two frames let the death run. A single Wreck clone and a score of 1 show that the two
		// killing hits counted as one death.
		Step(2);
		Assert.True(explosion.isPlaying);
		Assert.False(foe);
		Assert.Equal(1, Count("Wreck(Clone)"));
		Assert.Equal(1, SurvivalModeRules.CurrentScore);
	}

	[Fact]
	public void SpawnAIPutsOneEnemyAtItsSpawnPoint()
	{
		var spawn = Add<SpawnAI>("Spawner");
		// The enemy template is a live Enemy-tagged object, so the clone is picked out by name;
		// Single fails unless exactly one clone exists.
		spawn.enemy = Obj("Leech", tag: "Enemy");
		spawn.spawnPoint = Obj("Point", new Vector3(3, 0, 4)).transform;
		Step(2);
		Assert.Equal(new Vector3(3, 0, 4), GameObject.FindGameObjectsWithTag("Enemy").Single(g => g.name == "Leech(Clone)").transform.position);
	}

	[Fact]
	public void EnemiesLeftCountFollowsTheEnemies()
	{
		var text = Add<Text>("Left");
		text.gameObject.AddComponent<EnemiesLeftCount>();
		// Three bare Enemy-tagged objects are all the count needs.
		var foes = Enumerable.Range(0, 3).Select(i => Obj("Foe", tag: "Enemy")).ToArray();
		Step();
		Assert.Equal("3", text.text);
		Object.Destroy(foes[0]);
		// Two frames pass after the destroy before the text is read.
		Step(2);
		Assert.Equal("2", text.text);
	}
}
