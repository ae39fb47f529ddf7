/*
 * Fades the attached AudioSource in from zero to ConfigGame.sound_volume at start, and on request
 * fades it out and stops it. StartMusicGame sets a flag that Update checks each frame.
 * musicGameFunc then waits for the volume to be exactly zero, counts down one more second, and
 * plays musicGame on loop while fading it back in. Nothing runs while the configured volume is
 * zero or below.
 */
using System;
using UnityEngine;


[System.Serializable]
[RequireComponent (typeof (AudioSource))]
public class MusicScript : MonoBehaviour
{
	private float speedFadeIn 				= 0.3f;
	private float speedFadeOut 				= 0.25f;
	private float VolumeInit 				= 0.6f;
	
	public bool fadeInVar 					= false;
	public bool fadeOutVar 					= false;
	
	public AudioClip musicGame;
	private bool musicGameBool				= false;
	private float musicGameDeltaTime 		= 1.0f;

	public void Start()
	{
		audio.volume = 0.0f;
		fadeInVar = true;
		fadeOutVar = false;
		// The 0.6 initializer is replaced here, so the fade target is the configured volume read
		// at start.
		VolumeInit = ConfigGame.sound_volume;
		if(VolumeInit == 0) audio.volume = 0;
	}
	
	public void Update()
	{
		if (VolumeInit <= 0) return;

		fadeIn();
		fadeOut();
		
		if (musicGameBool) musicGameFunc();
	}

	public void fadeIn()
	{
		if (!fadeInVar) return;
		if (audio.volume < VolumeInit) audio.volume = audio.volume + (speedFadeIn * Time.deltaTime);
		else fadeInVar = false;
	}

	public void fadeOut()
	{
		if (!fadeOutVar) return;
		if (audio.volume > 0) audio.volume = audio.volume - (speedFadeOut * Time.deltaTime);
		else 
		{
			audio.Stop();
			fadeOutVar = false;
		}
	}

	public void StartMusicGame()
	{
		musicGameBool = true;
	}

	public void musicGameFunc()
	{
		if (audio.volume == 0)
		{
			if (musicGameDeltaTime > 0) 
			{
				musicGameDeltaTime = musicGameDeltaTime - Time.deltaTime;
				return;
			}
			
			fadeInVar = true;
			audio.loop = true;
			audio.clip = musicGame; 
			audio.Play();
			musicGameBool = false;
		}
	}
}
