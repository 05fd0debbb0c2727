/*
 * Sets up the gameplay scene from saved preferences. It reads the saved level index, activates
 * only that level's player position and level object, and picks a countdown length for it.
 * Dialogue panels start hidden and are opened by Escape or by UI buttons routed through
 * ClickEvents, which pause, resume, reload or leave the scene. Instance is published so collision
 * scripts can reach the dialogues.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

	public static GameManager Instance;

	public GameObject[] PlayerPos;

	int vehicleIndex;
	int levelValue;

	public GameObject PauseDialogue;
	public GameObject LevelCompleteDialogue;
	public GameObject gameOverDialogue;
	public GameObject exitGameDialague;

	public GameObject[] levels;

	public float timervalue;

	public static GameObject plyr;

	/// <summary>
	/// SpawnPlayer must run before SetTimerValue, because the timer is chosen from the levelValue
	/// that SpawnPlayer loads.
	/// </summary>
	void Awake() {
		SpawnPlayer();
		SetTimerValue();
		HideDialogues();
		Instance = this;
	}

	void Start ()
	{
		HideDialogues();
		Debug.Log("Awake");
		plyr = GameObject.FindGameObjectWithTag("Player");
	}

	void Update ()
	{
		ExitGameDialogue();
	}

	void HideDialogues()
	{
		print("Game Manager");
		PauseDialogue.SetActive(false);
		LevelCompleteDialogue.SetActive(false);
		gameOverDialogue.SetActive(false);
        exitGameDialague.SetActive(false);
	}

	void SpawnPlayer()
	{
		vehicleIndex = PlayerPrefs.GetInt("VehicleIndex");
		levelValue = PlayerPrefs.GetInt("Level", 0);
		print("Vindex" + vehicleIndex);
		print("level" + levelValue);
		Debug.Log("Level Value = " + levelValue);

		foreach (GameObject playerPos in PlayerPos)
		{
			playerPos.SetActive(false);
            
        }
        foreach (GameObject level in levels)
        {
            level.SetActive(false);
        }

        Debug.Log("Level Value :" + levelValue);

        // Every entry was deactivated above, so exactly one spawn point and one level stay active;
        // the saved level must be a valid index into both arrays.
        PlayerPos[levelValue].SetActive(true);
        levels[levelValue].SetActive(true);
		
    }
	
	void ExitGameDialogue()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
			{
				exitGameDialague.SetActive(true);
			}
	}
	public void ExitYes()
	{
		Time.timeScale = 1;
		SceneManager.LoadScene("MainMenu");
	}
	public void ExitNo()
	{
		exitGameDialague.SetActive(false);
	}

	/// <summary>
	/// The index comes from the calling button: 0 pauses by freezing time, 1 hides the pause panel,
	/// 2 and 3 restore time and load a scene, and 4 advances the saved level before returning to
	/// the menu.
	/// </summary>
	public void ClickEvents(int index)
	{
		switch(index)
		{
			case 0:
					Time.timeScale = 0;
					PauseDialogue.SetActive(true);
					break;
			case 1:
					PauseDialogue.SetActive(false);
					pause.istru = false;
					break;
			case 2:
					Time.timeScale = 1;
					SceneManager.LoadScene("GamePlay");
					break;
			case 3:
					Time.timeScale = 1;
					SceneManager.LoadScene("MainMenu");
					break;
			case 4:
					PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level", 0) + 1);
					PlayerPrefs.SetInt("Next",1);
					Time.timeScale = 1;
					SceneManager.LoadScene("MainMenu");
					break;
			case 5:
					Application.OpenURL("itms-apps://itunes.apple.com/app/idcom.daltedex.passenger.jetski.3D");
					break;
		}
		
	}

	/// <summary>
	/// Levels outside 0 to 9 leave timervalue at its inspector value.
	/// </summary>
	void SetTimerValue()
	{
		switch(levelValue)
		{
			case 0:
					timervalue = 30;
					break;
			case 1:
					timervalue = 60;
					break;
			case 2:
					timervalue = 90;
					break;
			case 3:
					timervalue = 120;
					break;
			case 4:
					timervalue = 180;
					break;
			case 5:
					timervalue = 40;
					break;
			case 6:
					timervalue = 80;
					break;
			case 7:
					timervalue = 120;
					break;
			case 8:
					timervalue = 240;
					break;
			case 9:
					timervalue = 300;
					break;
		}
		
	}
}
