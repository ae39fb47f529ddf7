/*
 * Counts waitTime down by each frame's elapsed seconds and destroys the game object once it
 * reaches zero or below.
 */
using System;
using UnityEngine;


[System.Serializable]
public class AutoDestructScript : MonoBehaviour 
{
	public float waitTime = 5.00f;
	// ***************************************************
	public void Update()
	{
		if (waitTime <= 0)
		{
			Destroy(gameObject);
		}
		else
		{
			waitTime = waitTime - Time.deltaTime; 
		}
	}
}
