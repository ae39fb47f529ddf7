/*
 * Shows its GUITexture at 0.8 alpha only while the main camera's GameScript has vie equal to 2,
 * and hides it otherwise.
 */
using System;
using UnityEngine;

[System.Serializable]
public class VieScript : MonoBehaviour 
{	
	private GameScript 	gamescript;
		
	public void Start()
	{
		// Looked up once; LateUpdate depends on the main camera carrying a GameScript.
		gamescript = (GameScript) Camera.main.GetComponent(typeof(GameScript));
	}
	// *************************************************
	public void LateUpdate() 
	{
		if (gamescript.vie == 2)
		{
			Color col = guiTexture.color;
			col.a = 0.8f;
			guiTexture.color = col;
		}
		else
		{
			Color col = guiTexture.color;
			col.a = 0;
			guiTexture.color = col;
		}
	}
}
