/*
 * Ramps the attached AudioSource from silence up to the configured sound volume on start, and back
 * down to zero after StartfadeOut. Start copies the volume and fade speeds from ConfigGame once,
 * so later config changes are not picked up. Update then advances whichever fades are flagged,
 * each by speed times frame time, and does nothing while the stored volume is zero or below.
 */
using System;
using UnityEngine;

[System.Serializable]
[RequireComponent (typeof (AudioSource))]
[RequireComponent (typeof (VolumeScript))]
[AddComponentMenu ("Games/Sounds/FadeIO")]
public class FadeIOScript : MonoBehaviour
{
	private float speedFadeIn;
	private float speedFadeOut;
	private float sound_volume;
	
	private bool fadeInBool = false;
	private bool fadeOutBool = false;
	
	public void Start()
	{
		sound_volume = ConfigGame.sound_volume;
		speedFadeIn = ConfigGame.speedFadeIn;
		speedFadeOut = ConfigGame.speedFadeOut;
		audio.volume = 0.0f;
		fadeInBool = true;
		fadeOutBool = false;
	}
	
	public void Update()
	{
		if (sound_volume <= 0) return;
		fadeIn();
		fadeOut();
	}
	
	public void StartfadeIn()
	{
		fadeInBool = true;
	}

	public void StartfadeOut()
	{
		fadeOutBool = true;
	}

	public void fadeIn()
	{
		if (!fadeInBool) return;
		if (audio.volume < sound_volume) audio.volume = audio.volume + (speedFadeIn * Time.deltaTime);
		else fadeInBool = false;
	}

	public void fadeOut()
	{
		if (!fadeOutBool) return;
		if (audio.volume > 0) audio.volume = audio.volume - (speedFadeOut * Time.deltaTime);
		else fadeOutBool = false;
	}
}
