/*
 * Keeps the running score, the zombie kill count and the elapsed-time readout for the HUD. Other
 * scripts push changes through the two public update methods, while a coroutine that restarts
 * itself updates the clock once a second for as long as the player's health was above zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class GameScoreManagerScript : MonoBehaviour {

    public GameObject Player;
    public Text TimeText;
    public Text ZombiesText;
    public Text ScoreText;

    private int Score = 0;
    private int Time;
    private int ZombiesKilled=0;
    private float startTime = 0f;

	void Start () {
        ScoreText.text = string.Empty + Score;
        ZombiesText.text = string.Empty + ZombiesKilled;
        StartCoroutine("updateTime");
	}

    public void UpdateScore(int score)
    {
        Score += score;
        ScoreText.text = string.Empty + Score;
    }

     public void UpdateZombiesKilled()
    {
        ZombiesKilled++;
        ZombiesText.text = string.Empty + ZombiesKilled;
    }

    private IEnumerator updateTime()
    {
        // Health is read before the one-second wait, so a tick that started while the player was
        // alive still restarts the clock once more.
        float health = Player.GetComponent<vp_FPPlayerDamageHandler>().CurrentHealth;
        yield return new WaitForSeconds(1);
        // With post-increment, guiTime takes the count before one is added. The first tick shows
        // 00:00, and a count of 75 shows 01:15.
        float guiTime = startTime++;
        int minutes = (int)guiTime / 60;
        int seconds = (int)guiTime % 60;
        TimeText.text = string.Format("{0:00}:{1:00}", minutes, seconds);

        if (health > 0)
        {
            StartCoroutine("updateTime");
        }
    }
}
