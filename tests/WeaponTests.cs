/*
 * Tests weapon behaviour in a live scene: shooting controllers for three weapon kinds, weapon
 * animators, weapon picking and holding, bullets, blast damage, clean-up and particle scaling. The
 * Kinds table drives the parameterized tests. Gun builds one weapon together with the named
 * objects its controller looks up, after Rig makes sure a player and an ammo text exist. Tests
 * advance frames with Step and feed input through CrossPlatformInputManager via Press.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class WeaponTests : SceneTest
{
	// Per weapon: its controller, object, sounds, bullet spawn, clip meter, holder, animator and full clip.
	static readonly (Func<GameObject, Component> add, string name, string sound, string empty, string spawn, string meter, string holder, Func<GameObject, Component> animator, int clip)[] Kinds = {
		(g => g.AddComponent<RifleShootingController>(), "standard_rifle", "Rifle Sound", "Empty Rifle", "RifleBulletSpawn", "RifleWeaponCanvas/RifleWeaponClipFrame/RifleWeaponClipFill", "RifleHolder", g => g.AddComponent<RifleAnimator>(), 20),
		(g => g.AddComponent<SniperShootingController>(), "sniper_rifle", "Sniper Sound", "Empty Sniper", "SniperBulletSpawn", "SniperWeaponCanvas/SniperWeaponClipFrame/SniperWeaponClipFill", "SniperHolder", g => g.AddComponent<SniperAnimator>(), 6),
		(g => g.AddComponent<HeavyShootingController>(), "standard_cannon", "Cannon Sound", "Empty Cannon", "HeavyBulletSpawn", "heavyWeaponCanvas/HeavyWeaponClipFrame/HeavyWeaponClipFill", "CannonHolder", g => g.AddComponent<CannonAnimator>(), 4),
	};

	/// <summary>
	/// Reuses an existing Player and ammo text rather than adding new ones, so building several
	/// guns in one test leaves a single player and a single AmmoSlot1Meter.
	/// </summary>
	static GameObject Rig()
	{
		var player = GameObject.Find("Player") ?? Player().gameObject;
		if (!GameObject.Find("AmmoSlot1Meter"))
			Add<Text>("AmmoSlot1Meter");
		return player;
	}

	// A weapon of the given kind with all that its controller looks up; its bullet prefab is named Shot.
	static dynamic Gun(int kind, GameObject parent = null)
	{
		var k = Kinds[kind];
		Rig();
		Add<AudioSource>(k.sound);
		Add<AudioSource>(k.empty);
		var gun = Obj(k.name, default, parent);
		gun.AddComponent<Animation>();
		// The bullet spawn sits one unit forward of the gun, where the firing test expects each
		// new shot to appear.
		Obj(k.spawn, Vector3.forward, gun);
		Add<Image>(k.meter, default, gun);
		// The controller is held as dynamic because the three controller types share no declared
		// type here, yet each is given BulletPrefab, ClipAmount and AmmoMeter.
		dynamic c = k.add(gun);
		c.BulletPrefab = Prefab("Shot");
		return c;
	}

	static bool Playing(string name) => GameObject.Find(name).GetComponent<AudioSource>().isPlaying;

	/// <summary>
	/// The button is set down before stepping, so the controllers see it during the frames that
	/// follow.
	/// </summary>
	static void Press(string button, int frames = 1)
	{
		CrossPlatformInputManager.SetButtonDown(button);
		Step(frames);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(2)]
	public void ShootingControllerFiresWaitsReloadsAndClicksEmpty(int kind)
	{
		var k = Kinds[kind];
		var gun = Gun(kind);
		// With 2 rounds loaded and 30 spare, one shot leaves 1 loaded; reloading then fills the
		// clip and takes clip - 1 from the spare ammo, e.g. the rifle ends at 20 loaded and 11
		// spare.
		gun.ClipAmount = 2;
		gun.AmmoMeter = 30;
		Step();
		Press("Fire1");
		Assert.Equal(1, Count("Shot(Clone)"));
		Assert.Equal(Vector3.forward, GameObject.Find("Shot(Clone)").transform.position);
		Assert.True(Playing(k.sound));
		// Only the rifle kind is expected to play the WeaponShooting animation.
		Assert.Equal(kind == 0, gun.GetComponent<Animation>().IsPlaying("WeaponShooting"));
		Assert.Equal(1, gun.ClipAmount);
		// A shot fired right after another is held back by the controller's wait, so no second
		// bullet appears.
		Press("Fire1");
		Assert.Equal(1, Count("Shot(Clone)"));
		Press("Reload", 2);
		Assert.Equal((k.clip, 31 - k.clip), (gun.ClipAmount, gun.AmmoMeter));
		Assert.Equal((31 - k.clip).ToString(), GameObject.Find("AmmoSlot1Meter").GetComponent<Text>().text);
		Assert.False(Playing(k.empty));
		// With an empty clip, Fire1 plays the empty sound and spawns nothing.
		gun.ClipAmount = 0;
		Press("Fire1");
		Assert.Equal(1, Count("Shot(Clone)"));
		Assert.True(Playing(k.empty));
	}

	[Fact]
	public void ShootingControllerFiresFromTheCannonSpawn()
	{
		Add<AudioSource>("cannon sound");
		// The plain controller finds its spawn by this path under the player, so the shot must
		// appear at (0, 1, 2).
		var spawn = Obj("FirstPersonCharacter/CannonHolder/standard_cannon/BulletSpawn", new Vector3(0, 1, 2), Rig());
		Add<ShootingController>("Cannon").BulletPrefab = Prefab("Shot");
		Step();
		Press("Fire1");
		Assert.Equal(new Vector3(0, 1, 2), GameObject.Find("Shot(Clone)").transform.position);
		Assert.True(Playing("cannon sound"));
		Press("Fire1");
		Assert.Equal(1, Count("Shot(Clone)"));
		// After 12 more frames the wait has passed and a second shot is fired.
		Step(12);
		Press("Fire1");
		Assert.Equal(2, Count("Shot(Clone)"));
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(2)]
	public void WeaponAnimatorFollowsThePlayersGait(int kind)
	{
		Behaviour gun = Gun(kind);
		var animation = gun.GetComponent<Animation>();
		Kinds[kind].animator(gun.gameObject);
		var motion = GameObject.Find("Player").GetComponent<CharacterController>();
		var walk = motion.GetComponent<FirstPersonController>();
		Step();
		Assert.True(animation.IsPlaying("WeaponIdle"));
		// Any nonzero velocity switches the animator from idle to walking; clearing m_IsWalking
		// then means sprinting, which also disables the gun.
		motion.velocity = Vector3.forward;
		Step();
		Assert.True(animation.IsPlaying("WeaponWalking"));
		Assert.True(gun.enabled);
		walk.m_IsWalking = false;
		Step();
		Assert.True(animation.IsPlaying("WeaponSprint"));
		Assert.False(gun.enabled);
	}

	[Fact]
	public void WeaponPickShowsOneHolderAndEnablesItsGun()
	{
		// Each gun is parented to its own holder object, whose active state the picker controls.
		var guns = Enumerable.Range(0, 3).Select(k => (Behaviour)Gun(k, Obj(Kinds[k].holder))).ToArray();
		var slots = new[] { "WeaponSlot1", "WeaponSlot2", "WeaponSlot3" }.Select(s => Add<Toggle>(s)).ToArray();
		Add<WeaponPick>("Pick");
		Step();
		for (int on = 0; on < 3; on++)
		{
			foreach (var slot in slots)
				slot.isOn = slot == slots[on];
			Step();
			for (int k = 0; k < 3; k++)
				Assert.Equal(k == on, guns[k].enabled && guns[k].transform.parent.gameObject.activeSelf);
		}
	}

	[Fact]
	public void WeaponHeldEnablesTheGunOnlyInAPlayerHolder()
	{
		Behaviour gun = Gun(0);
		gun.gameObject.AddComponent<WeaponHeld>();
		Step();
		Assert.False(gun.enabled);
		// Only a parent tagged PlayerWeaponHolder enables the gun.
		gun.transform.parent = Obj("Holder", tag: "PlayerWeaponHolder").transform;
		Step();
		Assert.True(gun.enabled);
	}

	[Fact]
	public void BulletsFlyForwardAndLeaveTheirEffectOnImpact()
	{
		var fx = Prefab("FX");
		// Bullets are set three units apart on x, each with a wall three units ahead of it.
		dynamic[] shots = { Add<RifleBullet>("R"), Add<HeavyBullet>("H", Vector3.right * 3), Add<AIRifleBullet>("A", Vector3.right * 6), Add<SniperBullet>("S", Vector3.right * 9) };
		shots[0].ImpactFX = shots[2].ImpactFX = fx;
		shots[1].DetonationFX = fx;
		foreach (var shot in shots)
		{
			shot.speed = 4;
			Box(shot.gameObject, false, 0.2f);
			Box(Obj("Wall", shot.transform.position + Vector3.forward * 3));
		}
		Step();
		// One Step moves a bullet of speed 4 by one unit.
		Assert.Equal(Vector3.right * 9 + Vector3.forward, shots[3].transform.position);
		Step(2);
		// The sniper bullet is given no effect, so only three effects appear.
		Assert.Equal(3, Count("FX(Clone)"));
		Assert.Equal(Vector3.forward * 3, GameObject.Find("FX(Clone)").transform.position);
		// A destroyed Unity object converts to false.
		Assert.All(shots, shot => Assert.False((bool)shot));
	}

	[Fact]
	public void BulletVanishesOnEnvironmentOrEnemyOrOutOfRange()
	{
		Player();
		var shots = new[] { "Environment", "Enemy", "Crate" }.Select((tag, i) =>
		{
			// Targets stand 25 units ahead at x = -3, 0 and 3, one per tag.
			Box(Obj(tag, new Vector3(i * 3 - 3, 0, 25), tag: tag));
			var shot = Add<bullet>("Bullet", new Vector3(i * 3 - 3, 0, 0));
			Box(shot.gameObject, false, 0.2f);
			return shot;
		}).ToArray();
		Step(2);
		// Bullets hitting Environment or Enemy vanish, while one hitting a Crate flies on until it
		// runs out of range.
		Assert.Equal(new[] { false, false, true }, shots.Select(s => (bool)s));
		Step();
		Assert.True(shots[2]);
		Step(2);
		Assert.False(shots[2]);
	}

	[Fact]
	public void BlastDamageHurtsEnemiesWithinItsRadius()
	{
		var near = Foe(Vector3.right * 2);
		var far = Foe(Vector3.right * 4);
		Step();
		// The blast starts far away and is then moved onto the foes, so they enter its trigger
		// only once it is in place.
		var blast = Add<BlastDamage>("Blast", Vector3.right * -20);
		blast.BlastRadius = 3;
		Box(blast.gameObject, true, 10);
		Step();
		blast.transform.position = Vector3.zero;
		Step();
		// The foe at 2 units, inside radius 3, loses 10 health; the foe at 4 units keeps 100.
		Assert.Equal((90, 100), (near.EnemyCurHealth, far.EnemyCurHealth));
	}

	[Fact]
	public void ClearGarbageRemovesItsObjectAfterOneSecond()
	{
		var garbage = Add<ClearGarbage>("Smoke");
		Step(4);
		Assert.True(garbage);
		Step();
		Assert.False(garbage);
	}

	[Fact]
	public void ScaleParticlesFollowsTheLossyScale()
	{
		var particles = Obj("Sparks", default, Obj("Holder")).AddComponent<ParticleSystem>();
		particles.gameObject.AddComponent<ScaleParticles>();
		particles.transform.parent.localScale = Vector3.one * 2;
		// Parent scale 2 times local (1, 2, 2) gives a lossy scale of (2, 4, 4).
		particles.transform.localScale = new Vector3(1, 2, 2);
		Step();
		Assert.Equal(6, particles.startSize, 3);
	}
}
