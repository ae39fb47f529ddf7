/*
 * Adds an event at the end of the a_newRecord clip that calls DestroyRec, so the object removes
 * itself once the clip finishes.
 */
using System;
using UnityEngine;

[System.Serializable]
public class destroyRecordsEvent : MonoBehaviour 
{
	public void Start() 
	{
		if (animation == null) return;
		AnimationClip clip = animation["a_newRecord"].clip;
		AnimationEvent evt = new AnimationEvent();
		evt.functionName = "DestroyRec"; 
		evt.time = clip.length;
		clip.AddEvent(evt);
	}
	// *************************************************
	public void DestroyRec()
	{
		Destroy(gameObject);
	}
}
