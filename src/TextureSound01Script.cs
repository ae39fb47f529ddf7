/*
 * Each frame, shows the off texture when ConfigGame.sound_volume is exactly zero and the on
 * texture for any other value.
 */
using System;
using UnityEngine;

[System.Serializable]
[RequireComponent (typeof (GUITexture))]
public class TextureSound01Script : MonoBehaviour
{
	public Texture TextureMusicOn;
	public Texture TextureMusicOff;
	
	public void Start()
	{
	}
	
	public void Update()
	{
		if (ConfigGame.sound_volume == 0)
		{
			guiTexture.texture = TextureMusicOff;
		}
		else
		{
			guiTexture.texture = TextureMusicOn;
		}
	}
}
