/*
 * Each frame, places this object at the target's x minus positionXDecal, with fixed y and z;
 * nothing moves while target is null.
 */
using System;
using UnityEngine;


[System.Serializable]
public class Follow : MonoBehaviour
{
	public Transform 	target;     
	public float 		zoom 			= -15;  // Camera z position
	public float 		positionY 		= 2;
	public float 		positionXDecal;
	
	
	public void Update() 
	{
		if (target != null)
		{
			transform.position = new Vector3(target.position.x - positionXDecal, positionY, zoom);
		}
	}
}
