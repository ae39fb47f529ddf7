/*
 * Turns a GUITexture into a touch button: a press sets b, which other code reads, and tints the
 * texture with press_color. A normal button releases itself after delay_press seconds counted in
 * FixedUpdate, while a button_IG button stays down until OnMouseUp. The button can also fade its
 * alpha between 0 and 0.8 and, with fadeInPosX or fadeInPosY, slide 0.2 units in toward its placed
 * position. animFade, fadeInLevel and fadeOutLevel set the flags that FixedUpdate acts on.
 */
using System;
using System.Linq;
using UnityEngine;

[System.Serializable]
[RequireComponent (typeof (GUITexture))]
[AddComponentMenu ("Games/Gui/TouchGUI")]
public class TouchGUI :MonoBehaviour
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
		// A button that starts hidden keeps alpha 0 as its resting color, so releasing it does not
		// reveal it.
		if (!visible) default_color.a = 0;
		guiTexture.color = default_color;
		opacity = guiTexture.color.a;

		if (fadeInPosX)
		{
			// posx and posy record the placed position as the slide target before the button is
			// moved 0.2 units away from it.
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
		// delay_press_temps is a countdown with -1 as its idle value, and counting stops once it
		// drops below zero.
		if (delay_press_temps >= 0) delay_press_temps -= Time.fixedDeltaTime;
		
		if (!button_IG)
		{
			// The window between 0 and -1 catches the first tick after the countdown runs out. For
			// example, 0.3 s in 0.02 s steps ends just below zero, so the button releases once and
			// the timer parks at -1.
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
		// Tapping a hidden button during a fade-in makes it pressable at once and sets opacity to
		// 0.8, so fadeIn finishes on its next call.
		if (!visible && animFadeIn) { visible = true; opacity = 0.8f; }

		if (button_IG) b = true;
		
		// A press counts only when no countdown is running and the button is visible. A button_IG
		// button has already set b above even when hidden, and it never plays the click sound.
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
	
	/// <summary>
	/// A hidden button starts fading in and a visible one starts fading out.
	/// </summary>
	public void animFade()
	{
		if (!visible) animFadeIn = true; // visible = false with effect
		else animFadeOut = true;
	}

	public void fadeOutLevel()
	{
		b = false;
		visible = true;
		animFadeOut = true;
	}
	
	public void fadeInLevel()
	{
		b = false;
		visible = false;
		animFadeIn = true;
	}

	public void fadeIn()
	{
		// Opacity rises by speedFadeOutTexture per second up to 0.8. Once it gets there,
		// default_color keeps that alpha so that later releases restore it.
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

		// The slide helpers always return false, so the fade-in flag clears as soon as visible is
		// set.
		if (!fadex && !fadey && visible) animFadeIn = false;
	}
	
	public bool fadeInPosX_()
	{
		// Moves toward the x captured in Start at the same rate as the alpha, and snaps to it
		// exactly once it is reached or passed.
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
			// Fades out at twice the fade-in rate; with a speed of 1, going from 0.8 takes 0.4
			// seconds.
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
			// Shifting back 0.2 units restores the offset start point, so a later fade-in slides
			// in again toward posx and posy.
			if (fadeInPosX)
			{
				Vector3 pos = transform.position;
				pos.x = transform.position.x - 0.2f;
				transform.position = pos;
			}
			if (fadeInPosY)
			{
				Vector3 pos = transform.position;
				pos.y = transform.position.y - 0.2f;
				transform.position = pos;
			}
		}
	}
	
	/// <summary>
	/// Shows the button at once at 0.8 alpha in its captured position and cancels any fade in
	/// progress.
	/// </summary>
	public void fixButton()
	{
		visible = true;
		opacity = 0.8f;
		Color col = guiTexture.color;
		col.a = 0.8f;
		guiTexture.color = col;
		if (fadeInPosX)
		{
			Vector3 pos = transform.position;
			pos.x = posx;
			transform.position = pos;
		}
		if (fadeInPosY)
		{
			Vector3 pos = transform.position;
			pos.y = posy;
			transform.position = pos;
		}
		animFadeIn = false;
		animFadeOut = false;
	}
}
