/*
 * Exercises the main menu and the pause menu through their public button handlers. Results are
 * read from panel activity, canvas enabled flags, Time, QualitySettings, GL, AudioListener and the
 * requested level. Pause creates the four canvases in a fixed order, which the boolean arrays
 * below follow, and then the menu itself. The last two tests show text meters and sliders picking
 * up a setting on the next frame.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class MenuTests : SceneTest
{
	[Fact]
	public void MainMenuShowsSettingsAndStartsLevelsWithAClick()
	{
		var menu = Add<mainUI>("MainMenu");
		var panel = Obj("MainMenu_GraphicsPanel", default, menu.gameObject);
		menu.ClickSound = Add<AudioSource>("Click");
		Step();
		// The graphics panel starts active as a child and is hidden by the menu's first frame.
		Assert.False(panel.activeSelf);
		menu.MainSettings(true);
		Assert.True(panel.activeSelf);
		menu.MainSettings(false);
		Assert.False(panel.activeSelf);
		Assert.False(menu.ClickSound.isPlaying);
		menu.StartLevel();
		// The click sound is not started by the settings switch, only by starting a level.
		Assert.True(menu.ClickSound.isPlaying);
		Assert.Equal("Derelict_Level_1", Application.requestedLevel);
		menu.StartSurvival();
		Assert.Equal("Survival_MainMenu", Application.requestedLevel);
		menu.MultiplayerTest();
		// The multiplayer test asks for level 2 by index, which shows as "2".
		Assert.Equal("2", Application.requestedLevel);
		menu.CloseApp();
		Assert.True(Application.quitRequested);
	}

	// The pause menu with the canvases it switches.
	static PauseMenu Pause(out Canvas[] canvases)
	{
		canvases = new[] { "PauseCanvas", "CustomController", "FpsPauseButton", "SurvivalModeUI" }.Select(n => Add<Canvas>(n)).ToArray();
		return Add<PauseMenu>("Menu");
	}

	[Fact]
	public void PauseMenuFreezesTimeAndSwapsTheCanvases()
	{
		var menu = Pause(out var canvases);
		menu.MenuCall();
		// While paused, a frame passes with no time at all.
		Step();
		Assert.Equal((0f, 0f), (Time.timeScale, Time.deltaTime));
		Assert.Equal(new[] { true, false, false, false }, canvases.Select(c => c.enabled));
		menu.ResumeButton();
		Step();
		// Back at time scale 1, a frame lasts the full 0.25 seconds given to Step.
		Assert.Equal(0.25f, Time.deltaTime);
		Assert.Equal(new[] { false, true, true, true }, canvases.Select(c => c.enabled));
	}

	[Fact]
	public void PauseMenuLeavesWithTimeRunning()
	{
		var menu = Pause(out _);
		Application.loadedLevel = 4;
		foreach (var (leave, level) in new (System.Action, string)[] { (menu.MainMenu, "0"), (menu.SurvivalMainMenu, "Survival_MainMenu"), (menu.RestartLevel, "4") })
		{
			// Each exit is taken from the paused state, so a time scale of 1 shows that leaving
			// restores it.
			menu.MenuCall();
			leave();
			// Restart asks for the loaded level 4 again.
			Assert.Equal((1f, level), (Time.timeScale, Application.requestedLevel));
		}
		menu.CloseApp();
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void PauseMenuSetsGraphicsAndSound()
	{
		var menu = Pause(out _);
		var camera = Obj("Player/FirstPersonCharacter");
		var (noise, glitch, ssao) = (camera.AddComponent<NoiseAndGrain>(), camera.AddComponent<NoiseAndGrainB>(), camera.AddComponent<SSAOEffect>());
		var levels = new System.Action[] { menu.FastestGraphics, menu.FastGraphics, menu.SimpleGraphics, menu.GoodGraphics, menu.BeautifulGrahpics, menu.FantasticGraphics };
		for (int i = 0; i < 6; i++)
		{
			levels[i]();
			// The six presets map, in this order, onto quality levels 0 to 5.
			Assert.Equal(i, QualitySettings.GetQualityLevel());
		}
		menu.WireframeOn();
		Assert.True(GL.wireframe);
		menu.WireframeOff();
		Assert.False(GL.wireframe);
		menu.WireFrameToggle(true);
		Assert.True(GL.wireframe);
		menu.ShadowDistance(75);
		// Shadow distance and volume go straight into the engine settings.
		menu.soundVolume(0.5f);
		Assert.Equal((75f, 0.5f), (QualitySettings.shadowDistance, AudioListener.volume));
		menu.ScreenNoiseToggle(false);
		menu.AmbientOcclusionToggle(false);
		Assert.False(noise.enabled || glitch.enabled || ssao.enabled);
		menu.ScreenNoiseToggle(true);
		// Screen noise on brings both grain effects back; the occlusion effect stays off.
		Assert.True(noise.enabled && glitch.enabled);
	}

	[Fact]
	public void ShadowDistanceMeterAndSliderFollowTheSetting()
	{
		var count = Add<Text>("ShadowDistCount");
		count.gameObject.AddComponent<ShadowDistanceMeter>();
		var slider = Add<Slider>("Slider");
		slider.gameObject.AddComponent<UpdateSDSlider>();
		Pause(out _).ShadowDistance(75);
		// One frame is enough for the meter text and the slider to pick up the 75.
		Step();
		Assert.Equal(("75", 75f), (count.text, slider.value));
	}

	[Fact]
	public void VolumeMeterAndSliderFollowTheVolume()
	{
		var meter = Add<Text>("Volume");
		meter.gameObject.AddComponent<VolumeMeter>();
		var slider = Add<Slider>("Slider");
		slider.gameObject.AddComponent<UpdateVolumeSlider>();
		Pause(out _).soundVolume(0.5f);
		Step();
		// The meter shows the volume as a percentage, so 0.5 becomes "50".
		Assert.Equal(("50", 0.5f), (meter.text, slider.value));
	}
}
