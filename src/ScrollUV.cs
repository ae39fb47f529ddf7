/*
 * Scrolls the renderer's main texture sideways at scrollSpeed per second; past an x offset of 1 it
 * jumps to -1 and y steps down, resetting below -0.5.
 */
using System;
using UnityEngine;


[System.Serializable]
public class ScrollUV : MonoBehaviour
{
	public
	float scrollSpeed						= 0.25f;
	private float offset 					= 0.00f;
	private float offsety 					= 0.00f;
	 

	// *********************************
	public void Update() 
	{
		UpdateUV();
	}
	// *********************************
	public void UpdateUV()
	{
		offset = offset + Time.deltaTime * scrollSpeed;
		renderer.material.mainTextureOffset = new Vector2(offset, offsety);

		if (offset > 1)
		{
			offset = -1;
			// The y step is one frame's worth, e.g. 0.25 × 1/60 ≈ 0.004.
			offsety = offsety - Time.deltaTime * scrollSpeed;
			if (offsety < -0.5f) offsety = 0;
		}
	}
}
