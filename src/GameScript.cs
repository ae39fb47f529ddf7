using System;
using UnityEngine;

/// <summary>
/// The game's component on the main camera: the current level and the lives left.
/// </summary>
[System.Serializable]
public class GameScript : MonoBehaviour
{
	public int level = 1;
	public int vie = 2;
}
