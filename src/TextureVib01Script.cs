/*
 * Each frame, mirrors ConfigGame.vibrateOption on the GUITexture, showing the on texture when true
 * and the off texture otherwise.
 */
using System;
using UnityEngine;

[System.Serializable]
[RequireComponent (typeof (GUITexture))]
public class TextureVib01Script : MonoBehaviour
{
	public Texture TextureVibOn;
	public Texture TextureVibOff;

	public void Start()
	{
	}
	
	public void Update()
	{
		if (ConfigGame.vibrateOption == true)
		{
			guiTexture.texture = TextureVibOn;
		}
		else
		{
			guiTexture.texture = TextureVibOff;
		}
	}
}
