/*
 * Tests the player's health, sprint, pick-ups and power-ups. Player from SceneTest builds the
 * tagged player with its controller, sound gallery and health bar. Each pick-up is a trigger box
 * that a crate walker enters first, to show that only the player counts; then the player is moved
 * onto it and one frame is run. Guns adds the three weapon controllers switched off, so crates can
 * fill their ammo meters without any shooting.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : SceneTest
{
	[Fact]
	public void PlayerHealthTakesHitsColoursTheBarPlaysSoundsAndReloads()
	{
		var health = Player();
		health.MoanSound = new AudioClip();
		health.HealthGainSound = new AudioClip();
		var bar = GameObject.Find("HealthBarFill").GetComponent<Image>();
		var gallery = health.transform.FindChild("SoundGallery").GetComponent<AudioSource>();
		// All five sit half a unit in front, inside the player's box; only the heavy projectile
		// (tag starting with H) is a trigger, and the rest are solid.
		foreach (var tag in new[] { "Enemy", "Projectile", "Sniper Projectile", "Rifle Projectile", "Heavy Projectile" })
			Box(Obj(tag, new Vector3(0, 0, 0.5f), tag: tag), tag[0] == 'H');
		// The Environment object overlaps too but takes nothing; the five hits add up to 45,
		// leaving 55.
		Box(Obj("Other", new Vector3(0, 0.5f, 0), tag: "Environment"));
		Step();
		Assert.Equal(55, health.CurHealth);
		Assert.Equal(health.MoanSound, gallery.clip);
		Assert.True(gallery.isPlaying);
		Assert.Equal(new Color32(119, 174, 112, 150), bar.color);
		// The first argument is damage and the second a gain: 55 − 15 = 40, a fill of 0.4 after a
		// frame.
		health.AddjustCurrentHealth(15, 0);
		Step();
		Assert.Equal(0.4f, bar.fillAmount, 3);
		Assert.Equal(new Color32(174, 167, 112, 150), bar.color);
		health.AddjustCurrentHealth(15, 0);
		// At 25 the bar takes the third colour at once, without a frame.
		Assert.Equal(new Color32(174, 112, 112, 150), bar.color);
		health.AddjustCurrentHealth(0, 90);
		// 25 + 90 is capped at 100, and the gain sound replaces the moan.
		Assert.Equal(100, health.CurHealth);
		Assert.Equal(health.HealthGainSound, gallery.clip);
		Assert.Null(Application.requestedLevel);
		Application.loadedLevel = 3;
		// Dropping to zero requests the loaded level, 3.
		health.AddjustCurrentHealth(100, 0);
		Assert.Equal("3", Application.requestedLevel);
	}

	[Fact]
	public void PlayerHealthBackupFillsColoursAndReloads()
	{
		var bar = Add<Image>("HealthBarFill");
		var backup = Add<PlayerHealthBackup>("Player");
		Step();
		backup.AddjustCurrentHealth(60);
		Assert.Equal(40, backup.curHealth);
		// 100 − 60 = 40 gives the same 0.4 fill and middle colour as the main health, here at full
		// alpha.
		Assert.Equal(0.4f, bar.fillAmount, 3);
		Assert.Equal(new Color32(174, 167, 112, 255), bar.color);
		backup.AddjustCurrentHealth(40);
		// Reaching zero requests level "0".
		Assert.Equal("0", Application.requestedLevel);
	}

	[Fact]
	public void PlayerSprintDrainsStopsAndRefills()
	{
		var player = Player();
		// The controller reports the player moving forward.
		player.GetComponent<CharacterController>().velocity = Vector3.forward;
		var walk = player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>();
		var sprint = Add<Toggle>("Sprint");
		sprint.isOn = true;
		var fill = Add<Image>("SprintFill");
		var control = player.gameObject.AddComponent<PlayerSprint>();
		control.SprintTime = 0.2f;
		control.SprintRecoveryTime = 0.9f;
		Step(4);
		// One second of sprint takes the fill from 1 to 0.6, which is 0.1 per frame.
		Assert.Equal(0.6f, fill.fillAmount, 3);
		Assert.False(walk.m_IsWalking);
		// At 0.1 per frame the rest empties within these seven frames; the sprint toggle is
		// switched off and walking is restored.
		Step(7);
		Assert.False(sprint.isOn);
		Assert.True(walk.m_IsWalking);
		float refilled = fill.fillAmount;
		Step(4);
		// Refilling is slower: 0.1 over four frames, 0.025 each.
		Assert.Equal(refilled + 0.1f, fill.fillAmount, 3);
		Step(60);
		// Image.fillAmount clamps to 0..1, so after sixty more frames the bar rests at exactly 1.
		Assert.Equal(1, fill.fillAmount);
	}

	[Fact]
	public void HealthPackHealsThePlayerAndGoes()
	{
		var health = Player();
		health.CurHealth = 50;
		var pack = Obj("Pack", new Vector3(5, 0, 0));
		pack.AddComponent<HealthPack>();
		Box(pack, true);
		var crate = Box(Obj("Crate", new Vector3(9, 0, 0)));
		Step();
		crate.transform.position = pack.transform.position;
		// The crate inside the pack heals nothing and leaves the pack in place.
		Step();
		Assert.Equal(50, health.CurHealth);
		health.transform.position = pack.transform.position;
		Step();
		// 50 + 20, and the pack is gone after one use.
		Assert.Equal(70, health.CurHealth);
		Assert.False(pack);
	}

	// The three weapons, off so that only their ammo is touched.
	static (RifleShootingController, HeavyShootingController, SniperShootingController) Guns()
	{
		var rifle = Add<RifleShootingController>("standard_rifle");
		var cannon = Add<HeavyShootingController>("standard_cannon");
		var sniper = Add<SniperShootingController>("sniper_rifle");
		// Disabled, they run no updates of their own, so only the crates change their ammo.
		rifle.enabled = cannon.enabled = sniper.enabled = false;
		return (rifle, cannon, sniper);
	}

	static GameObject Crate<T>(Vector3 at) where T : Component, new()
	{
		var crate = Obj(typeof(T).Name, at);
		crate.AddComponent<T>();
		Box(crate, true);
		return crate;
	}

	[Fact]
	public void AmmoCrateFillsThePresentWeaponsAndGoes()
	{
		var player = Player(new Vector3(9, 0, 0));
		var (rifle, cannon, sniper) = Guns();
		var first = Crate<AmmoCrate>(Vector3.zero);
		var second = Crate<AmmoCrate>(new Vector3(0, 0, 3));
		Step();
		player.transform.position = first.transform.position;
		Step();
		// One crate leaves the meters at 20, 2 and 5, and the crate is used up.
		Assert.Equal((20, 2, 5), (rifle.AmmoMeter, cannon.AmmoMeter, sniper.AmmoMeter));
		Assert.False(first);
		// With the cannon inactive, the second crate skips it: the rifle and sniper meters double
		// while the cannon stays at 2.
		cannon.gameObject.SetActive(false);
		player.transform.position = second.transform.position;
		Step();
		Assert.Equal((40, 2, 10), (rifle.AmmoMeter, cannon.AmmoMeter, sniper.AmmoMeter));
		Assert.False(second);
	}

	[Fact]
	public void OmniCrateHealsFillsAndGoes()
	{
		var player = Player(new Vector3(9, 0, 0));
		player.CurHealth = 50;
		var (rifle, cannon, sniper) = Guns();
		var crate = Crate<OmniCrate>(Vector3.zero);
		Step();
		player.transform.position = Vector3.zero;
		Step();
		// One omni crate heals 30 and gives twice what an ammo crate gives.
		Assert.Equal(80, player.CurHealth);
		Assert.Equal((40, 4, 10), (rifle.AmmoMeter, cannon.AmmoMeter, sniper.AmmoMeter));
		Assert.False(crate);
	}

	[Fact]
	public void TakeablePowerUpGoesToTheManagerWithItsSound()
	{
		var player = Player(new Vector3(9, 0, 0));
		var powerUp = Add<CustomizablePowerUp>("PowerUp", new Vector3(0, 0, 2));
		powerUp.pickUpSound = new AudioClip();
		// The pick-up trigger is a child of the power-up object, which goes away as a whole.
		var trigger = Obj("Trigger", new Vector3(0, 0, 2), powerUp.gameObject);
		trigger.AddComponent<TakeablePowerUp>();
		Box(trigger, true);
		Step();
		player.transform.position = new Vector3(0, 0, 2);
		Step();
		Assert.Same(powerUp, Singleton<PowerUpManager>.Instance.PowerUps.Last());
		// An object named One shot audio plays the pick-up clip at the power-up's place.
		var sound = GameObject.Find("One shot audio");
		Assert.Equal(new Vector3(0, 0, 2), sound.transform.position);
		Assert.Same(powerUp.pickUpSound, sound.GetComponent<AudioSource>().clip);
		Assert.False(powerUp.gameObject);
	}

	[Fact]
	public void PowerUpRotationTurnsAboutItsOwnZ()
	{
		var spin = Add<PowerUpRotation>("PowerUp");
		spin.transform.rotation = Quaternion.Euler(90, 0, 0);
		spin.rotationSpeed = 90;
		Step(4);
		// Four frames at 90 degrees per second make a quarter turn about the object's own z,
		// taking its local up to local −x.
		Assert.Equal(spin.transform.rotation * Vector3.up, Quaternion.Euler(90, 0, 0) * -Vector3.right);
		spin.SetReverse(true);
		spin.SetRotationSpeed(180);
		Step(2);
		// Reversed at 180 degrees per second for half a second, a quarter turn back restores local
		// up.
		Assert.Equal(spin.transform.rotation * Vector3.up, Quaternion.Euler(90, 0, 0) * Vector3.up);
	}
}
