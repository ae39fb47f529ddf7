using System;

/// <summary>
/// The game's settings, read by the scripts.
/// </summary>
public class ConfigGame
{
	public static float sound_volume = 1; // 0 is sound off
	public static float speedFadeIn = 0.3f;
	public static float speedFadeOut = 0.25f;
	public static float delay_press = 0.2f;
	public static float speedFadeOutTexture = 1;
	public static int language = 1; // 1 en, 2 fr, 3 ar
	public static bool vibrateOption = true;
	public static bool StopIncrementScore = false;
}
