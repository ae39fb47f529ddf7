// Plays the host's part as the game's scene would: builds the scene, then runs ten seconds of
// frames, doing what the rest of the game would, and prints what a player would see and hear.
using System;
using System.Linq;
using UnityEngine;

// Seeds a saved best level of 2 and wires the scripts to each other. Then, for each of ten
// seconds, it sets the level to that second, runs 50 frames of 0.02 s, fires that second's
// scheduled event and prints a status line. All state is shared through the stub's static scene,
// Time, PlayerPrefs and ConfigGame.
PlayerPrefs.SetInt("top_score", 2);

var camera = new GameObject("Main Camera");
camera.AddComponent<Camera>();
var game = camera.AddComponent<GameScript>();
var music = camera.AddComponent<MusicScript>();
music.audio.clip = new AudioClip("menu music");
music.audio.Play(); // as the source's play on awake does
music.musicGame = new AudioClip("game music");
var player = new GameObject("player").transform;
var follow = camera.AddComponent<Follow>();
follow.target = player;
// Per the Follow test the camera sits at the target's x minus this value, so −2 puts it 2 ahead.
// After second 1 the player is at about 0.98 (it is placed before time advances), so the camera is
// at about 2.98.
follow.positionXDecal = -2;

// Kept inactive as a prefab. TextScoreScript places clones of it, and their one-second clip lets
// destroyRecordsEvent remove them about a second later, so the line shows a marker only briefly.
var marker = new GameObject("new record");
marker.SetActive(false);
marker.AddComponent<Animation>().AddClip(new AnimationClip { length = 1 }, "a_newRecord");
marker.AddComponent<destroyRecordsEvent>();
var score = new GameObject("score").AddComponent<TextScoreScript>();
score.newRecords = marker.transform;
var best = new GameObject("best level").AddComponent<TextTopScoreScript>();

var press = new AudioClip("press");
var button = new GameObject("button").AddComponent<TouchGUI>();
button.sound_press = press;
var buttonx = new GameObject("hidden button").AddComponent<TouchGUIx>();
buttonx.sound_press = press;
// Hidden and fading in, it ignores touches until its fade ends, so the press at second 6 is taken.
buttonx.visible = false;
buttonx.animFadeIn = true;

var sound = new GameObject("sound icon").AddComponent<TextureSound01Script>();
sound.TextureMusicOn = new Texture("sound on");
sound.TextureMusicOff = new Texture("sound off");
var vibration = new GameObject("vibration icon").AddComponent<TextureVib01Script>();
vibration.TextureVibOn = new Texture("vibration on");
vibration.TextureVibOff = new Texture("vibration off");
var life = new GameObject("life icon");
life.AddComponent<GUITexture>();
life.AddComponent<VieScript>();
var effects = new GameObject("sound effects").AddComponent<FadeIOScript>();
var background = new GameObject("background");
background.AddComponent<Renderer>();
background.AddComponent<ScrollUV>();
var shortLived = new GameObject("auto destroy");
shortLived.AddComponent<AutoDestroy>().time = 3;
var longerLived = new GameObject("auto destruct");
longerLived.AddComponent<AutoDestructScript>().waitTime = 6;

for (int second = 1; second <= 10; second++)
{
	game.level = second;
	for (int frame = 0; frame < 50; frame++)
	{
		player.position = new Vector3(Time.timeSinceLevelLoad, 0, 0);
		Engine.Frame(0.02f);
	}
	// Events fire after the frames of their second, so most show up in the next line. The volume
	// set to 0 at second 2 turns the sound icon off in the line for second 3, and setting it back
	// to 1 at second 3 turns it on at second 4.
	if (second == 1) button.gameObject.SendMessage("OnMouseDown");
	if (second == 2) { button.gameObject.SendMessage("OnMouseUp"); ConfigGame.sound_volume = 0; }
	if (second == 3) ConfigGame.sound_volume = 1;
	// Per the music test the menu clip then falls 0.25 a second and reaches 0 about four seconds
	// later. It stops before the game clip starts looping quietly.
	if (second == 4) { music.fadeOutVar = true; music.StartMusicGame(); }
	if (second == 5) game.vie = 1;
	if (second == 6) buttonx.gameObject.SendMessage("OnMouseDown");
	if (second == 7) buttonx.gameObject.SendMessage("OnMouseUp");
	if (second == 10) score.EndGame();

	// Destroyed objects compare equal to null through the stub's == but remain readable C#
	// objects, so their names still print.
	var gone = new[] { shortLived, longerLived }.Where(o => o == null).Select(o => o.name);
	Console.WriteLine($"{second,2}s  \"{score.guiText.text}\"  \"{best.guiText.text}\""
		+ $"  new record: {(Engine.Scene.Any(o => o.name == "new record(Clone)") ? "shown" : "-")}"
		+ $"  button b={button.b} a={button.guiTexture.color.a:0.00}  hidden button b={buttonx.b} a={buttonx.guiTexture.color.a:0.00}"
		+ $"  icons: {sound.guiTexture.texture.name}, {vibration.guiTexture.texture.name}  life a={life.GetComponent<GUITexture>().color.a:0.00}"
		+ $"  music: {music.audio.clip.name} {(music.audio.isPlaying ? "playing" : "stopped")} {music.audio.volume:0.00}  effects {effects.audio.volume:0.00}"
		+ $"  camera x={camera.transform.position.x:0.00}  background ({background.GetComponent<Renderer>().material.mainTextureOffset.x:0.00}, {background.GetComponent<Renderer>().material.mainTextureOffset.y:0.000})"
		+ $"  gone: {string.Join(", ", gone.DefaultIfEmpty("-"))}");
}
Console.WriteLine($"saved best level: {PlayerPrefs.GetInt("top_score", 1)}");
