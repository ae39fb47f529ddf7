using System;
using UnityEngine;

[Serializable, RequireComponent(typeof(GUIText))]
public class TextScoreScript : MonoBehaviour
{
    private string text2ScoreEn;

    private string text2ScoreFr;

    private string text2ScoreAr;

    public int score;

    private int topScore;

    private bool newTopScore;

    public Transform newRecords;

    private GameScript gamescript;

    private float timeStopedScore;

    public TextScoreScript()
    {
        this.text2ScoreEn = "Level :  ";
        this.text2ScoreFr = "Niveau :  ";
        this.text2ScoreAr = "  : ﺔﻠﺣﺮﻣ";
    }

    public virtual void Start()
    {
        // With no saved record the top score reads as 1, which FixedUpdate treats as having no
        // record yet.
        this.topScore = PlayerPrefs.GetInt("top_score", 1);
        this.gamescript = Camera.main.GetComponent<GameScript>();
    }

    public virtual void FixedUpdate()
    {
        // The score is copied from the game's level on every physics step.
        this.score = this.gamescript.level;
        if (!this.newTopScore)
        {
            // A score of at least 1 with no saved record sets the flag without showing the record
            // object. With a saved record of 5, reaching level 5 shows it once.
            if (this.score < this.topScore || this.topScore == 1)
            {
                if (this.score >= this.topScore)
                {
                    this.newTopScore = true;
                }
            }
            else
            {
                UnityEngine.Object.Instantiate(this.newRecords, new Vector3(-0.24f, 0.75f, 0), Quaternion.identity);
                this.newTopScore = true;
            }
        }
        // Language 3 puts the number before the label. Any other value leaves the text unchanged.
        if (ConfigGame.language == 1)
        {
            this.guiText.text = this.text2ScoreEn + score;
        }
        else if (ConfigGame.language == 2)
        {
            this.guiText.text = this.text2ScoreFr + score;
        }
        else if (ConfigGame.language == 3)
        {
            this.guiText.text = this.score + this.text2ScoreAr;
        }
    }

    public virtual void EndGame()
    {
        if (this.newTopScore)
        {
            // The score is saved only after a record was reached in this run.
            PlayerPrefs.SetInt("top_score", this.score);
        }
    }

    public virtual void AutoCalculScore()
    {
        if (ConfigGame.StopIncrementScore)
        {
            // Each call while scoring is stopped adds one fixed step of paused time.
            this.timeStopedScore += Time.fixedDeltaTime;
        }
        int newScore = Mathf.CeilToInt((Time.timeSinceLevelLoad - this.timeStopedScore) * 10f);
        // The score is only assigned on multiples of ten, so 3.0 s gives 30 while 3.05 s gives 31
        // and is skipped.
        if (newScore % 10 == 0)
        {
            this.score = newScore;
        }
    }

    public virtual int CalculScore(float scr)
    {
        // The value is rounded up after scaling, so 2.31 gives 24.
        return Mathf.CeilToInt(scr * 10f);
    }

}
