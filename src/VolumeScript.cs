/*
 * Applies ConfigGame.sound_volume to the AudioSource whenever it changes, pausing at zero or below
 * and playing otherwise. Start sets -1 so that the first Update applies any non-negative setting.
 */
using System;
using UnityEngine;

[System.Serializable]
[RequireComponent (typeof (AudioSource))]
[AddComponentMenu ("Games/Sounds/Volume")]
public class VolumeScript : MonoBehaviour
{
	private float sound_volume;
	// *************************************************
	public void Start()
	{
		sound_volume = -1;
	}
	// *************************************************
	public void Update()
	{

		if (sound_volume != ConfigGame.sound_volume)
		{
			sound_volume = ConfigGame.sound_volume;
			audio.volume = sound_volume;
			
			if (sound_volume <= 0) 
			{
				audio.Pause();
			}
			else 
			{
				audio.Play();
			}
		}
	}
}
