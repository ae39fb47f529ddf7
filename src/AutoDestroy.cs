using UnityEngine;

/*************************************************************
 Name: 			AutoDestroy.cs
 Description:	Destroys this gameobject after "Object Life = x second(s)"	
**************************************************************/

[System.Serializable]
public class AutoDestroy : MonoBehaviour {
	public float time = 0; // destroys after this amount of time
	
	// Update is called once per frame
	void Update () {
		// Counts down by frame time, so lifetime follows scaled game time; at timeScale 0 the
		// object never expires.
		time -= Time.deltaTime; // consider this as a cout down
		// Strict less-than: a time of 0 still survives the first frame.
		if ( time < 0 ) // if the time remaining is less than 0
			Destroy(gameObject); // destroys this gameObject
	}
}
