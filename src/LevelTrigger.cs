/*
 * Tracks the player's collisions to decide the level outcome. Touching a "Level" object removes it
 * and counts toward the target. Reaching the target mutes audio, saves the unlock, freezes the
 * player's body and shows the completion dialogue after two seconds. "enem" hits deduct saved cash
 * and refresh the score text, and "ship" hits show the game-over dialogue through
 * GameManager.Instance.
 */
using UnityEngine.UI;
using UnityEngine;

public class LevelTrigger : MonoBehaviour
{
    /// <summary>
    /// Number of "Level" hits still needed; every listed level sets it to 1.
    /// </summary>
    int target;
    int levelvalue;
    public Text cashText;

    GameObject Ring;
    int ringNo;
    /// <summary>
    /// Debounce flag: once it is set, further "Level" hits do not decrement target until trigChange
    /// clears it two seconds later.
    /// </summary>
    bool trig;

    public static GameObject plyr;

	void Start () {
		plyr = GameObject.FindGameObjectWithTag("Player");
		trig = false;
		
		levelvalue = PlayerPrefs.GetInt("Level");
		SetTarget();
		Debug.Log("Level value : " + levelvalue);

		ringNo = 0;
		Debug.Log("ringNo : " + ringNo);
		
		cashText = GameObject.FindWithTag("score").GetComponent<Text>();
		cashText.text = PlayerPrefs.GetInt("TotalCash", 0).ToString();
		
	}

	private void Update()
	{
	}

	void OnCollisionEnter(Collision col)
	{
		if(col.gameObject.tag == "Level")
		{
			Destroy(col.gameObject);
			
			if(!trig)
			{
				target--;
				trig = true;
			}
			Debug.Log("target : " + target);

			
			// Example: level 3 starts at target 1, so the first hit makes it 0 and completes the
			// level. A level outside 0 to 11 keeps target at 0, so its first hit also completes
			// it.
			if(target <= 0)
			{
				AudioListener.volume = 0;
				UnlockLevel();
				Invoke("LevelComplt", 2f);
				pause.plyr.GetComponent<Rigidbody>().isKinematic = true;
			}

			Invoke("trigChange", 2f);
		}else
		if(col.gameObject.tag == "enem")
		{
			Debug.Log("enem");
			// Cash is only deducted while the saved total is positive.
			if(PlayerPrefs.GetInt("TotalCash",0)>0)
			{
				Debug.Log("Level Failed");
				PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash",0)-50);
				cashText.text = PlayerPrefs.GetInt("TotalCash",0).ToString();
			}
			
		}else
		if(col.gameObject.tag == "ship")
		{
			GameManager.Instance.gameOverDialogue.SetActive(true);
			plyr.transform.Find("All Audio Sources").gameObject.SetActive(false);
		}
	}

	void LevelComplt()
	{
		GameManager.Instance.LevelCompleteDialogue.SetActive(true);
		Debug.Log("Level");
		plyr.transform.Find("All Audio Sources").gameObject.SetActive(false);
	}

	void trigChange()
	{
		trig = false;
	}

	void SetTarget()
	{
		if(levelvalue == 0)
		{
			target = 1;
		}
		if(levelvalue == 1)
		{
			target = 1;
		}
		if(levelvalue == 2)
		{
			target = 1;
		}
		if(levelvalue == 3)
		{
			target = 1;
		}
		if(levelvalue == 4)
		{
			
			target = 1;
		}
		if(levelvalue == 5)
		{
			
			target = 1;
		}
		if(levelvalue == 6)
		{
			
			target = 1;
		}
		if(levelvalue == 7)
		{
			
			target = 1;
		}
		
		if(levelvalue == 8)
		{
			
			target = 1;
		}
		
		if(levelvalue == 9)
		{
			
			target = 1;
		}
		if(levelvalue == 10)
		{
			
			target = 1;
		}
		if(levelvalue == 11)
		{
			
			target = 1;
		}
		
	}

    /// <summary>
    /// Advances the saved unlock only when the finished level equals the highest unlocked one, so
    /// replaying an earlier level changes nothing; finishing level 2 with 2 unlocked stores 3.
    /// </summary>
    void UnlockLevel()
    {
        int unlockedLevel = PlayerPrefs.GetInt("UnlockLevel", 0);

		if(levelvalue == 0 && unlockedLevel == 0)
		{
			PlayerPrefs.SetInt("UnlockLevel", 1);
		}
                        
		if(levelvalue == 1 && unlockedLevel == 1)
		{    
			PlayerPrefs.SetInt("UnlockLevel", 2);
		}
		if(levelvalue == 2 && unlockedLevel == 2)
		{
			PlayerPrefs.SetInt("UnlockLevel", 3);
		}
		if(levelvalue == 3 && unlockedLevel == 3)
		{
			PlayerPrefs.SetInt("UnlockLevel", 4);
		}
		if(levelvalue == 4 && unlockedLevel == 4)
		{
			PlayerPrefs.SetInt("UnlockLevel", 5);
		}
		if(levelvalue == 5 && unlockedLevel == 5)
		{
			PlayerPrefs.SetInt("UnlockLevel", 6);
		}
		if(levelvalue == 6 && unlockedLevel == 6)
		{
			PlayerPrefs.SetInt("UnlockLevel", 7);
		}
		if(levelvalue == 7 && unlockedLevel == 7)
		{
			PlayerPrefs.SetInt("UnlockLevel", 8);
		}
		if(levelvalue == 8 && unlockedLevel == 8)
		{
			PlayerPrefs.SetInt("UnlockLevel", 9);
		}
		if(levelvalue == 9 && unlockedLevel == 9)
		{
			PlayerPrefs.SetInt("UnlockLevel", 10);
		}
		if(levelvalue == 10 && unlockedLevel == 10)
		{
			PlayerPrefs.SetInt("UnlockLevel", 11);
		}
		if(levelvalue == 11 && unlockedLevel == 11)
		{
			PlayerPrefs.SetInt("UnlockLevel", 12);
		}
	}
}
