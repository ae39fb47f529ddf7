/*
 * Works like TouchGUI as a touch button on a GUITexture, with two differences. Pressing a hidden
 * button does nothing unless button_IG is set, and fadeOut re-captures posx and posy from the
 * current position before shifting 0.2 units, so the slide-in target follows wherever the button
 * was when it vanished. Fades start through animFade or by setting the public flags.
 */
using System;
using System.Linq;
using UnityEngine;


[System.Serializable]
[AddComponentMenu ("Games/Gui/TouchGUI")]
[RequireComponent (typeof (GUITexture))]
public class TouchGUIx :MonoBehaviour
{
	public bool 		b;
	public bool 		button_IG;
	private Color		default_color   = new Color(0.5f, 0.5f, 0.5f, 0.8f); // opaccity from 0 to 1
	public Color 		press_color  	= new Color(0.05f, 0.65f, 1, 0.2f); // opaccity from 0 to 1
	private float		delay_press;
	private float		delay_press_temps;
	public AudioClip 	sound_press;
	public bool 		visible = true;
	public bool 		animFadeIn;
	public bool 		animFadeOut;
	private float 		opacity;
	public bool			fadeInPosX;
	public bool			fadeInPosY;
	private float 		posx;
	private float 		posy;
	
	public void Start()
	{
		delay_press = ConfigGame.delay_press;
		// A hidden start makes alpha 0 the resting color that releases restore.
		if (!visible) default_color.a = 0;
		guiTexture.color = default_color;
		opacity = guiTexture.color.a;
		
		if (fadeInPosX)
		{
			posx = transform.position.x;
			Vector3 pos = transform.position;
			pos.x = transform.position.x - 0.2f;
			transform.position = pos;
		}
		if (fadeInPosY)
		{
			posy = transform.position.y;
			Vector3 pos = transform.position;
			pos.y = transform.position.y - 0.2f;
			transform.position = pos;
		}
	}
	
	public void FixedUpdate()
	{
		// The countdown only runs while it is zero or above; -1 marks it as idle.
		if (delay_press_temps >= 0) delay_press_temps -= Time.fixedDeltaTime;
		
		if (!button_IG)
		{
			// This fires on the first tick after the countdown passes zero, releasing a normal
			// button exactly once before the timer parks at -1.
			if (delay_press_temps < 0 && delay_press_temps > -1)
			{
				b = false;
				guiTexture.color = default_color;
				opacity = guiTexture.color.a;
				delay_press_temps = -1;
			}	
		}
		
		if (animFadeIn) fadeIn();
		if (animFadeOut) fadeOut();
	}
	
	public void OnMouseDown()
	{
		if (button_IG) b = true;
		
		// Hidden buttons ignore presses here; button_IG buttons still set b above, but they play
		// no sound.
		if (delay_press_temps < 0 && visible == true)
		{
			b = true;
			if ( ConfigGame.sound_volume > 0 && !button_IG ) Camera.main.audio.PlayOneShot (sound_press, ConfigGame.sound_volume*0.4f);
			delay_press_temps = delay_press;
			guiTexture.color = press_color;
		}
	}
	
	public void OnMouseUp()
	{
		b = false;
		guiTexture.color = default_color;
		opacity = guiTexture.color.a;
		delay_press_temps = -1;
	}
	
	public void animFade()
	{
		// A hidden button starts fading in and a visible one starts fading out.
		if (!visible) animFadeIn = true; // visible = false with effect
		else animFadeOut = true;
	}
	
	public void fadeIn()
	{
		// Alpha climbs at speedFadeOutTexture per second until 0.8, which then becomes the resting
		// alpha.
		if (opacity < 0.8f)
		{
			opacity += Time.deltaTime * ConfigGame.speedFadeOutTexture;
			Color col = guiTexture.color;
			col.a = opacity;
			guiTexture.color = col;
		}
		else 
		{
			default_color.a = 0.8f;
			visible = true;
		}
		
		bool fadex = false;
		bool fadey = false;
		if (fadeInPosX) fadex = fadeInPosX_();
		if (fadeInPosY) fadey = fadeInPosY_();
		
		// Both slide helpers return false, so only visible decides when the fade-in flag clears.
		if (!fadex && !fadey && visible) animFadeIn = false;
	}
	
	public bool fadeInPosX_()
	{
		// Steps toward the captured x and snaps to it once it is reached.
		if (transform.position.x < posx)
		{
			Vector3 pos = transform.position;
			pos.x = transform.position.x + Time.deltaTime * ConfigGame.speedFadeOutTexture;
			transform.position = pos;
		}
		else
		{
			Vector3 pos = transform.position;
			pos.x = posx;
			transform.position = pos;
		}
		return false;
	}
	
	public bool fadeInPosY_()
	{
		if (transform.position.y < posy)
		{
			Vector3 pos = transform.position;
			pos.y = transform.position.y + Time.deltaTime * ConfigGame.speedFadeOutTexture;
			transform.position = pos;
		}
		else
		{
			Vector3 pos = transform.position;
			pos.y = posy;
			transform.position = pos;
		}
		return false;
	}
	
	public void fadeOut()
	{
		if (opacity > 0)
		{
			// Fades out twice as fast as it fades in, e.g. 0.8 alpha at speed 1 takes 0.4 s.
			opacity -= Time.deltaTime * ConfigGame.speedFadeOutTexture * 2;
			Color col = guiTexture.color;
			col.a = opacity;
			guiTexture.color = col;
		}
		else
		{
			default_color.a = 0;
			visible = false;
			animFadeOut = false;
			if (fadeInPosX)
			{
				// The current spot becomes the new slide target, and the button then moves 0.2
				// units below or left of it.
				posx = transform.position.x;
				Vector3 pos = transform.position;
				pos.x = transform.position.x - 0.2f;
				transform.position = pos;
			}
			if (fadeInPosY)
			{
				posy = transform.position.y;
				Vector3 pos = transform.position;
				pos.y = transform.position.y - 0.2f;
				transform.position = pos;
			}
		}
	}
}
