/*
 * Shows the saved top_score in the GUIText with a label chosen by ConfigGame.language (1, 2 or 3);
 * for 3 the label follows the score. The score is read once in Start.
 */
using System;
using UnityEngine;

[System.Serializable]
[RequireComponent (typeof (GUIText))]
[AddComponentMenu ("Games/Gui/Show Top score")]
public class TextTopScoreScript : MonoBehaviour
{
	
	
	private string text2ScoreEn					= "Last level :  ";			
	private string text2ScoreFr					= "Dernier niveau :  ";		
	private string text2ScoreAr                 = "  :  ﺔﻠﺣﺮﻣ ﺮﺧﺁ";
    private int score                           = 1;

    // Use this for initialization
    public void Start()
    {
        score = PlayerPrefs.GetInt("top_score", 1);
    }
	
	public void FixedUpdate () 
	{
        // A score of 1 or less, including the default when nothing is saved, clears the text; any
        // other language code leaves the text unchanged.
        if (score > 1)
        {
            if (ConfigGame.language == 1) guiText.text = text2ScoreEn + score;  // en
            else if (ConfigGame.language == 2) guiText.text = text2ScoreFr + score; // fr
            else if (ConfigGame.language == 3) guiText.text = score + text2ScoreAr; // ar
        }
        else guiText.text = "" ;
	}
}
