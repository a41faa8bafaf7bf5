// The start: plays the engine's part for a survival level, on the engine stand-in in stubs/.
// It builds in code the objects that the level's scripts look up, then runs frame after frame;
// as the player's hands it aims at the nearest enemy, fires and reloads.
// Usage: dotnet run --project example [seconds to play, default 60]
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.CrossPlatformInput;

static class Program
{
	/// <summary>
	/// Walks a slash-separated path from root, reusing a child that already has each name and
	/// making a new object otherwise. For example, Make("BODY/TURRET", shooter) finds the BODY that
	/// Enemy made under shooter, so only TURRET is new. When root is null, the first segment is
	/// never searched for, so a top-level name always makes a new object.
	/// </summary>
	static GameObject Make (string path, GameObject root = null, string tag = "Untagged")
	{
		GameObject g = root;
		foreach (var name in path.Split ('/')) {
			var found = g ? g.transform.FindChild (name) : null;
			var next = found ? found.gameObject : new GameObject (name);
			if (g && !found)
				next.transform.parent = g.transform;
			g = next;
		}
		// Only the last object of the path gets the tag. Reusing an existing object, as
		// Make("BODY", e) would, sets its tag again, to "Untagged" by default.
		g.tag = tag;
		return g;
	}

	/// <summary>
	/// The box has the given edge on every axis and is centred on the object, scaled by its
	/// lossyScale when overlaps are tested. A trigger box gives enter and exit messages instead of
	/// collision messages.
	/// </summary>
	static Collider Box (GameObject g, float size, bool trigger = false)
	{
		var c = g.AddComponent<Collider> ();
		c.size = Vector3.one * size;
		c.isTrigger = trigger;
		return c;
	}

	/// <summary>
	/// Builds one enemy under the prefab holder, tagged "Enemy", with a solid one-unit box and a
	/// larger trigger box. The caller sets afterwards the distance field that fits the variant.
	/// </summary>
	static GameObject Enemy (GameObject prefabs, string name, AdvancedAI.EnemyType variant, GameObject deathEffect)
	{
		var e = Make (name, prefabs, "Enemy");
		e.AddComponent<NavMeshAgent> ();
		Make ("enemyCanvas/EnemyHealthBarFrame/EnemyHealthBarFill", e).AddComponent<Image> ();
		Make ("BODY", e);
		var health = e.AddComponent<EnemyHealth> ();
		health.DeathEffect = deathEffect;
		health.EnemyCurHealth = 40;
		Box (e, 1);
		// The detection radius.
		Box (e, 30, true);
		var ai = e.AddComponent<AdvancedAI> ();
		ai.EnemyVariant = variant;
		ai.WIndex = 1;
		ai.PatrolSpeed = 0.8f;
		ai.ChaseSpeed = 1.5f;
		ai.rotationSpeed = 5;
		ai.attackTime = 2;
		return e;
	}

	static void Main (string[] args)
	{
		// A non-numeric argument makes float.Parse throw. The default of 60 seconds gives 3600
		// frames below.
		float seconds = args.Length > 0 ? float.Parse (args [0]) : 60;
		// Reset has to come first, because each new GameObject joins the engine's scene list. It
		// also empties the in-memory PlayerPrefs, so the best scores printed at the end are read
		// again from the saved file.
		Engine.Reset ();

		// Prefabs, parked under an inactive holder.
		var prefabs = Make ("Prefabs");
		// Because the holder is inactive, nothing under it is awoken, updated or found by name or
		// tag, so the prefab enemies neither run nor draw the player's aim. Instantiate copies
		// only the object asked for, without this parent, so each copy is active and is awoken at
		// once.
		prefabs.SetActive (false);
		var impact = Make ("ImpactFX", prefabs);
		impact.AddComponent<ClearGarbage> ();
		var death = Make ("DeathEffect", prefabs);
		death.AddComponent<ClearGarbage> ();
		var rifleBullet = Make ("RifleBullet", prefabs, "Rifle Projectile");
		var rb = rifleBullet.AddComponent<RifleBullet> ();
		rb.speed = 40;
		rb.ImpactFX = impact;
		Box (rifleBullet, 0.2f);
		var aiBullet = Make ("AIRifleBullet", prefabs, "Projectile");
		var ab = aiBullet.AddComponent<AIRifleBullet> ();
		ab.speed = 15;
		ab.ImpactFX = impact;
		Box (aiBullet, 0.2f);
		var leech = Enemy (prefabs, "Leech", AdvancedAI.EnemyType.BloodSucker, death);
		leech.GetComponent<AdvancedAI> ().BloodSuckingDistance = 2;
		var shooter = Enemy (prefabs, "Shooter", AdvancedAI.EnemyType.Shooter, death);
		shooter.GetComponent<AdvancedAI> ().ShootingDistance = 12;
		// BODY already exists from Enemy, so only TURRET is made, 1.2 units above the shooter's
		// origin.
		var turret = Make ("BODY/TURRET", shooter);
		turret.transform.localPosition = new Vector3 (0, 1.2f, 0);
		// ScoutWeapon looks the player up by the name "Player" every frame, so the player object
		// made below must keep that name.
		var gun = turret.AddComponent<ScoutWeapon> ();
		gun.BulletPrefab = aiBullet;
		gun.FireRate = 1.5f;

		// The player, its rifle and the HUD.
		var player = Make ("Player", null, "Player");
		player.AddComponent<CharacterController> ();
		player.AddComponent<FirstPersonController> ();
		Make ("SoundGallery", player).AddComponent<AudioSource> ();
		var rifleObject = Make ("FirstPersonCharacter/RifleHolder/standard_rifle", player);
		rifleObject.AddComponent<Animation> ();
		// One unit ahead along the rifle's local z axis.
		Make ("RifleBulletSpawn", rifleObject).transform.localPosition = new Vector3 (0, 0, 1);
		Make ("RifleWeaponCanvas/RifleWeaponClipFrame/RifleWeaponClipFill", rifleObject).AddComponent<Image> ();
		var rifle = rifleObject.AddComponent<RifleShootingController> ();
		rifle.BulletPrefab = rifleBullet;
		rifle.FireRate = 0.25f;
		rifle.ClipAmount = 20;
		rifle.AmmoMeter = 200;
		var health = player.AddComponent<PlayerHealth> ();
		// With no root these HUD and sound objects are top-level, each made once by name.
		Make ("HealthBarFill").AddComponent<Image> ();
		var ammo = Make ("AmmoSlot1Meter").AddComponent<Text> ();
		var left = Make ("EnemiesLeft").AddComponent<Text> ();
		left.gameObject.AddComponent<EnemiesLeftCount> ();
		foreach (var sound in new [] { "Rifle Sound", "Empty Rifle", "Enemy Explosion" })
			Make (sound).AddComponent<AudioSource> ();
		Make ("SurvivalModeUI").AddComponent<Canvas> ();

		// The survival rules, spawn points and waypoints.
		var enemies = Make ("Enemies");
		enemies.AddComponent<AudioSource> ();
		var score = Make ("Panel/Score/ScoreCount", enemies).AddComponent<Text> ();
		var wave = Make ("Panel/Waves/WaveCount", enemies).AddComponent<Text> ();
		var rules = enemies.AddComponent<SurvivalModeRules> ();
		rules.LeechEnemy = leech;
		rules.ShooterEnemy = shooter;
		rules.GraceTime = 2;
		// Four copies of each point are turned 90 degrees apart about y around the player at the
		// origin. For i = 1 the leech spawn (0, 0, 22) becomes (22, 0, 0); the shooter spawns lie
		// about 25.3 units out and the waypoints about 17.1.
		for (int i = 0; i < 4; i++) {
			var away = Quaternion.Euler (0, 90 * i, 0);
			Make ("LeechSpawn" + i, null, "LeechEnemySpawn").transform.position = away * new Vector3 (0, 0, 22);
			Make ("ShooterSpawn" + i, null, "ShooterEnemySpawn").transform.position = away * new Vector3 (8, 0, 24);
			Make ("Waypoint" + i, null, "Waypoint1").transform.position = away * new Vector3 (6, 0, 16);
		}

		int frames = (int)(seconds * 60);
		for (int frame = 1; frame <= frames; frame++) {
			// The player's hands: aim at the nearest enemy, fire every half second, reload when empty.
			var target = GameObject.FindGameObjectsWithTag ("Enemy")
				.OrderBy (e => Vector3.Distance (e.transform.position, player.transform.position)).FirstOrDefault ();
			// The tag search sees only active objects, so the prefab enemies are skipped. With no
			// enemy in play, target is null and the last aim is kept.
			if (target)
				player.transform.rotation = Quaternion.LookRotation (target.transform.position - player.transform.position);
			// Every 30 frames is every half second at 60 frames a second. The button is set before
			// Engine.Step, so that frame's Update calls see it.
			if (frame % 30 == 0)
				CrossPlatformInputManager.SetButtonDown (rifle.ClipAmount == 0 ? "Reload" : "Fire1");

			Engine.Step (1 / 60f);

			// Once per simulated second, with Time.time shown without decimals.
			if (frame % 60 == 0)
				Console.WriteLine ($"{Time.time,3:F0}s  wave {wave.text}  score {score.text}  health {health.CurHealth}  ammo {rifle.ClipAmount}/{ammo.text}  enemies left {left.text}");
			// LoadLevel here only records the request, so the loop stops instead of changing
			// scene.
			if (Application.requestedLevel != null) {
				Console.WriteLine ($"The game asked for level {Application.requestedLevel}: the run ends here.");
				break;
			}
		}
		// A key that was never set reads as 0.
		Console.WriteLine ($"Best score {PlayerPrefs.GetInt ("Survival_1_MaxScore")}, best wave {PlayerPrefs.GetInt ("Survival_1_MaxWave")}");
	}
}
