/*
 * Checks each script's behaviour through the stub engine by building small scenes and counting
 * frames. Because the scene, Time, PlayerPrefs and ConfigGame are all static, the constructor
 * clears the engine and restores every ConfigGame field before each test, and the tests must not
 * run in parallel. Run turns seconds into whole frames, MainCamera supplies the object that
 * scripts reach as the main camera, and Gone and Copies read the stub's destroyed state and clone
 * names.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds its scene with AddComponent and drives it frame by frame, as the engine would.
/// </summary>
public class ScriptsTests
{
	/// <summary>
	/// Read when the class's statics initialize, before any test body has changed a setting.
	/// </summary>
	static readonly FieldInfo[] settings = typeof(ConfigGame).GetFields();
	static readonly object[] defaults = settings.Select(f => f.GetValue(null)).ToArray();

	public ScriptsTests()
	{
		Engine.Reset();
		// For example, this puts sound_volume back to 1 after a test that set it to 0.
		for (int i = 0; i < settings.Length; i++) settings[i].SetValue(null, defaults[i]);
	}

	static void Run(float seconds, float deltaTime = 0.02f)
	{
		// Rounding rather than truncating means a quotient a hair below a whole number still gives
		// that many frames: 0.9 s at 0.02 s is 45 frames.
		for (int i = (int)Math.Round(seconds / deltaTime); i > 0; i--) Engine.Frame(deltaTime);
	}

	static T Add<T>() where T : Component => new GameObject(typeof(T).Name).AddComponent<T>();

	static GameScript MainCamera()
	{
		// Created first so that Camera.main finds it. Its AudioSource is where TouchGUI's press
		// sounds are recorded.
		var camera = Add<Camera>().gameObject;
		camera.AddComponent<AudioSource>();
		return camera.AddComponent<GameScript>();
	}

	/// <summary>
	/// Relies on the stub's == treating a destroyed object as null.
	/// </summary>
	static bool Gone(UnityEngine.Object o) => o == null;

	/// <summary>
	/// Matches the "(Clone)" suffix that the stub's Instantiate appends.
	/// </summary>
	static GameObject[] Copies(string name) => Engine.Scene.Where(o => o.name == name + "(Clone)").ToArray();

	[Fact]
	public void ObjectsDestroyThemselvesOnTime()
	{
		var destroy = Add<AutoDestroy>();
		destroy.time = 1;
		var destruct = Add<AutoDestructScript>();
		destruct.waitTime = 1;
		var record = Add<Animation>();
		record.AddClip(new AnimationClip { length = 1 }, "a_newRecord");
		record.gameObject.AddComponent<destroyRecordsEvent>();
		Run(0.9f);
		Assert.False(Gone(destroy.gameObject));
		Assert.False(Gone(destruct.gameObject));
		Assert.False(Gone(record.gameObject));
		// After 55 frames (1.1 s) all three are gone, while after 45 (0.9 s) none were, so each
		// ends close to one second.
		Run(0.2f);
		Assert.True(Gone(destroy.gameObject));
		Assert.True(Gone(destruct.gameObject));
		Assert.True(Gone(record.gameObject));
	}

	[Fact]
	public void FadeIOScriptFadesOutToSilenceAndBackIn()
	{
		var fade = Add<FadeIOScript>();
		var source = fade.audio;
		// One frame lets Start run before the fade begins.
		Run(0.02f);
		fade.StartfadeOut();
		Run(1);
		// Falling 0.25 a second from 1 leaves 0.75 after one second. By 4.1 s it has bottomed out
		// at 0, since the stub clamps volume to 0..1.
		Assert.Equal(0.75f, source.volume, 3);
		Run(3.1f);
		Assert.Equal(0, source.volume);
		fade.StartfadeIn();
		Run(1);
		// Rising at 0.3 a second from 0 gives 0.3 after one second, and the volume stops at
		// sound_volume by four seconds.
		Assert.Equal(0.3f, source.volume, 3);
		Run(3);
		Assert.Equal(ConfigGame.sound_volume, source.volume);
	}

	[Fact]
	public void VolumeScriptPlaysAtTheSoundVolumeAndPausesAtZero()
	{
		var source = Add<VolumeScript>().audio;
		Run(0.02f);
		Assert.True(source.isPlaying);
		Assert.Equal(1, source.volume);
		// A volume of 0 pauses the source; a later 0.5 resumes it at that volume.
		ConfigGame.sound_volume = 0;
		Run(0.02f);
		Assert.False(source.isPlaying);
		ConfigGame.sound_volume = 0.5f;
		Run(0.02f);
		Assert.True(source.isPlaying);
		Assert.Equal(0.5f, source.volume);
	}

	[Fact]
	public void MusicFadesInThenOutAndLoopsTheGameMusic()
	{
		var music = MainCamera().gameObject.AddComponent<MusicScript>();
		music.musicGame = new AudioClip("game");
		var source = music.audio;
		source.Play();
		Run(1);
		// Starting from silence, the menu music rises 0.3 a second, so it reaches 1 within the
		// following three seconds.
		Assert.Equal(0.3f, source.volume, 3);
		Run(3);
		Assert.Equal(1, source.volume);
		music.fadeOutVar = true;
		music.StartMusicGame();
		// From 1 at 0.25 a second, it is silent and stopped by 4.1 s. Within the next second the
		// game clip loops at a volume between 0.001 and 0.1.
		Run(4.1f);
		Assert.Equal(0, source.volume);
		Assert.False(source.isPlaying);
		Run(1);
		Assert.True(source.isPlaying && source.loop);
		Assert.Same(music.musicGame, source.clip);
		Assert.InRange(source.volume, 0.001f, 0.1f);
	}

	[Fact]
	public void MusicAndFadesStaySilentAtVolumeZero()
	{
		ConfigGame.sound_volume = 0;
		var music = MainCamera().gameObject.AddComponent<MusicScript>();
		var fade = Add<FadeIOScript>();
		Run(1);
		Assert.Equal(0, music.audio.volume);
		Assert.Equal(0, fade.audio.volume);
		Assert.False(fade.audio.isPlaying);
	}

	[Fact]
	public void FollowTracksTheTargetUntilItIsGone()
	{
		var follow = Add<Follow>();
		follow.target = new GameObject("player").transform;
		follow.target.position = new Vector3(5, 0, 0);
		follow.positionXDecal = 2;
		Run(0.02f);
		// x is the target's 5 minus the offset of 2; y 2 and z −15 stay fixed.
		Assert.Equal(new Vector3(3, 2, -15), follow.transform.position);
		UnityEngine.Object.Destroy(follow.target.gameObject);
		Run(0.02f);
		// Once the target is destroyed, moving it no longer moves the camera.
		follow.target.position = new Vector3(9, 0, 0);
		Run(0.02f);
		Assert.Equal(new Vector3(3, 2, -15), follow.transform.position);
	}

	[Fact]
	public void ScrollUVScrollsAndWrapsTheOffset()
	{
		var scroll = Add<Renderer>().gameObject.AddComponent<ScrollUV>();
		Run(1);
		// x grows 0.25 a second. By 4.1 s it has passed 1 and wrapped to between −1 and −0.9,
		// while y has moved to −0.005.
		Assert.Equal(0.25f, scroll.renderer.material.mainTextureOffset.x, 3);
		Run(3.1f);
		var offset = scroll.renderer.material.mainTextureOffset;
		Assert.InRange(offset.x, -1, -0.9f);
		Assert.Equal(-0.005f, offset.y, 4);
	}

	[Fact]
	public void TextScoreShowsTheLevelAndMarksANewRecordOnce()
	{
		PlayerPrefs.SetInt("top_score", 3);
		var game = MainCamera();
		var marker = new GameObject("new record");
		marker.SetActive(false);
		var text = Add<TextScoreScript>();
		text.newRecords = marker.transform;
		for (game.level = 1; game.level <= 4; game.level++)
		{
			Run(0.02f);
			Assert.Equal("Level :  " + game.level, text.guiText.text);
			// With a saved best of 3, a single marker copy appears when the level reaches 3, and
			// level 4 adds no second one.
			Assert.Equal(game.level < 3 ? 0 : 1, Copies("new record").Length);
		}
		Assert.Equal(new Vector3(-0.24f, 0.75f, 0), Copies("new record")[0].transform.position);
		text.EndGame();
		// EndGame saves the level reached, 4, over the saved 3.
		Assert.Equal(4, PlayerPrefs.GetInt("top_score", 0));
	}

	[Fact]
	public void ASavedBestOfOneGivesNoMarkerYetEndGameSaves()
	{
		var game = MainCamera();
		var text = Add<TextScoreScript>();
		text.newRecords = new GameObject("new record").transform;
		text.newRecords.gameObject.SetActive(false);
		Run(0.02f);
		game.level = 2;
		Run(0.02f);
		// With no saved best, reaching level 2 places no marker, yet EndGame still saves 2.
		Assert.Empty(Copies("new record"));
		text.EndGame();
		Assert.Equal(2, PlayerPrefs.GetInt("top_score", 0));
	}

	[Theory]
	[InlineData(2, "Niveau :  5")]
	[InlineData(3, "5  : ﺔﻠﺣﺮﻣ")]
	public void TextScoreSpeaksTheChosenLanguage(int language, string expected)
	{
		ConfigGame.language = language;
		MainCamera().level = 5;
		var text = Add<TextScoreScript>();
		Run(0.02f);
		Assert.Equal(expected, text.guiText.text);
	}

	[Fact]
	public void AutoCalculScoreCountsWholeSecondsLessPausedTime()
	{
		MainCamera();
		var text = Add<TextScoreScript>();
		// Eight frames of 0.25 s make two seconds.
		Run(2, 0.25f);
		text.AutoCalculScore();
		Assert.Equal(20, text.score);
		ConfigGame.StopIncrementScore = true;
		Run(0.25f, 0.25f);
		text.AutoCalculScore();
		// The score stays at 20 while StopIncrementScore is set.
		Assert.Equal(20, text.score);
		ConfigGame.StopIncrementScore = false;
		Run(0.25f, 0.25f);
		text.AutoCalculScore();
		Assert.Equal(1, text.score);
		Assert.Equal(24, text.CalculScore(2.35f));
	}

	[Fact]
	public void TextTopScoreShowsTheSavedBestLevel()
	{
		var empty = Add<TextTopScoreScript>();
		Run(0.02f);
		// With no saved best the text stays empty; a saved 5 on a freshly added script reads "Last
		// level :  5".
		Assert.Equal("", empty.guiText.text);
		PlayerPrefs.SetInt("top_score", 5);
		var saved = Add<TextTopScoreScript>();
		Run(0.02f);
		Assert.Equal("Last level :  5", saved.guiText.text);
	}

	[Fact]
	public void IconsFollowTheSoundAndVibrationSettings()
	{
		var sound = Add<TextureSound01Script>();
		sound.TextureMusicOn = new Texture("sound on");
		sound.TextureMusicOff = new Texture("sound off");
		var vibration = Add<TextureVib01Script>();
		vibration.TextureVibOn = new Texture("vibration on");
		vibration.TextureVibOff = new Texture("vibration off");
		Run(0.02f);
		Assert.Same(sound.TextureMusicOn, sound.guiTexture.texture);
		Assert.Same(vibration.TextureVibOn, vibration.guiTexture.texture);
		ConfigGame.sound_volume = 0;
		ConfigGame.vibrateOption = false;
		Run(0.02f);
		Assert.Same(sound.TextureMusicOff, sound.guiTexture.texture);
		Assert.Same(vibration.TextureVibOff, vibration.guiTexture.texture);
	}

	[Fact]
	public void TouchGUITakesATouchUntilTheDelayOrTheRelease()
	{
		var camera = MainCamera().audio;
		var button = Add<TouchGUI>();
		button.sound_press = new AudioClip("press");
		Run(0.02f);
		button.gameObject.SendMessage("OnMouseDown");
		Assert.True(button.b);
		Assert.Equal(button.press_color, button.guiTexture.color);
		var shot = Assert.Single(camera.oneShots);
		Assert.Same(button.sound_press, shot.clip);
		// The press sound plays on the camera's source at 0.4 times sound_volume, so 0.4 here and
		// 0.2 once the volume is 0.5 below.
		Assert.Equal(0.4f, shot.volumeScale, 5);
		Run(0.1f);
		Assert.True(button.b);
		Run(0.14f);
		// The touch lasts past 0.1 s but not 0.24 s, which fits the default press delay of 0.2 s;
		// OnMouseUp below ends it at once.
		Assert.False(button.b);
		button.gameObject.SendMessage("OnMouseDown");
		Assert.True(button.b);
		button.gameObject.SendMessage("OnMouseUp");
		Assert.False(button.b);
		ConfigGame.sound_volume = 0.5f;
		button.gameObject.SendMessage("OnMouseDown");
		Assert.Equal(0.2f, camera.oneShots.Last().volumeScale, 5);
	}

	[Fact]
	public void NoPressSoundForAnInGameButtonOrAtVolumeZero()
	{
		var camera = MainCamera().audio;
		var held = Add<TouchGUI>();
		held.button_IG = true;
		var quiet = Add<TouchGUI>();
		Run(0.02f);
		held.gameObject.SendMessage("OnMouseDown");
		Run(0.5f);
		// An in-game button stays held past the delay until it is released.
		Assert.True(held.b);
		held.gameObject.SendMessage("OnMouseUp");
		Assert.False(held.b);
		ConfigGame.sound_volume = 0;
		quiet.gameObject.SendMessage("OnMouseDown");
		Assert.True(quiet.b);
		// Neither button made a sound: one is in-game and the other was pressed at volume 0.
		Assert.Empty(camera.oneShots);
	}

	[Fact]
	public void ButtonsFadeOutAndSlideBackInToTheirRestX()
	{
		var button = Add<TouchGUI>();
		var buttonx = Add<TouchGUIx>();
		button.transform.position = buttonx.transform.position = new Vector3(0.5f, 0, 0);
		button.fadeInPosX = buttonx.fadeInPosX = true;
		// In-game buttons are never reset by a press delay: they fade from the alpha Start shows.
		var held = Add<TouchGUI>();
		var heldx = Add<TouchGUIx>();
		var hiddenx = Add<TouchGUIx>();
		held.button_IG = heldx.button_IG = hiddenx.button_IG = true;
		hiddenx.visible = false;
		Run(0.02f);
		// With fadeInPosX set, TouchGUI starts 0.2 left of its rest x, at 0.3.
		Assert.Equal(0.3f, button.transform.position.x, 5);
		Assert.Equal(0, hiddenx.guiTexture.color.a);
		button.fadeOutLevel();
		buttonx.animFade();
		held.fadeOutLevel();
		heldx.animFade();
		Run(0.5f);
		Assert.False(button.visible || buttonx.visible);
		Assert.Equal(0, held.guiTexture.color.a, 0.05);
		Assert.Equal(0, heldx.guiTexture.color.a, 0.05);
		Assert.Equal(0, button.guiTexture.color.a, 0.05);
		// Fading out moves both buttons to x 0.1 and takes TouchGUI's alpha to about 0.
		Assert.Equal(0.1f, button.transform.position.x, 5);
		Assert.Equal(0.1f, buttonx.transform.position.x, 5);
		button.fadeInLevel();
		buttonx.animFade();
		Run(1);
		Assert.True(button.visible && !button.animFadeIn && buttonx.visible);
		Assert.Equal(0.8f, button.guiTexture.color.a, 0.05);
		// Fading back in restores alpha 0.8 and the rest x of 0.5.
		Assert.Equal(0.5f, button.transform.position.x);
		// TouchGUIx took its rest x again where its fade out began.
		Assert.Equal(0.3f, buttonx.transform.position.x, 5);
		button.fadeOutLevel();
		Run(0.5f);
		// fixButton restores visibility, alpha 0.8 and the rest x at once, without waiting for a
		// fade.
		button.fixButton();
		Assert.True(button.visible);
		Assert.Equal(0.8f, button.guiTexture.color.a);
		Assert.Equal(0.5f, button.transform.position.x);
	}

	[Fact]
	public void AHiddenTouchGUIxIgnoresTouchesUntilItsFadeEnds()
	{
		MainCamera();
		var buttonx = Add<TouchGUIx>();
		var button = Add<TouchGUI>();
		buttonx.visible = button.visible = false;
		buttonx.animFadeIn = button.animFadeIn = true;
		Run(0.1f);
		buttonx.gameObject.SendMessage("OnMouseDown");
		button.gameObject.SendMessage("OnMouseDown");
		// While it fades in, a hidden TouchGUIx ignores the touch that a TouchGUI in the same
		// state accepts.
		Assert.False(buttonx.b);
		Assert.True(button.b);
		Run(1);
		buttonx.gameObject.SendMessage("OnMouseDown");
		Assert.True(buttonx.b);
	}

	[Fact]
	public void VieShowsTheLifeIconAtTwoLivesOnly()
	{
		var game = MainCamera();
		var icon = Add<GUITexture>().gameObject.AddComponent<VieScript>();
		Run(0.02f);
		// With 2 lives the icon shows at alpha 0.8; with 1 life it drops to 0.
		Assert.Equal(0.8f, icon.guiTexture.color.a);
		game.vie = 1;
		Run(0.02f);
		Assert.Equal(0, icon.guiTexture.color.a);
	}
}
