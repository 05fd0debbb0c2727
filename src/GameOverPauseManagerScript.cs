/*
 * Handles the in-game pause menu, scene changes behind a loading screen with a random tip, and
 * showing or hiding an objective panel through its animator. Pausing slows Time.timeScale to 0.1
 * and tries to show an interstitial ad. Resume, restart and home set it back to 1. Restart then
 * loads build index 2 and home loads index 1, each after a 1-second wait. ObjectiveCheck flips on
 * each ObjectiveChecker call, so Start's reset plus one call leaves the objective in its "check 1"
 * state.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GleyMobileAds;
public class GameOverPauseManagerScript : MonoBehaviour
{

    public GameObject pauseMenu;
    public GameObject LoadingScreen;

    public bool ObjectiveCheck = false;

    public GameObject Objective;

    public Text LoadingText;

    // Use this for initialization
    void Start()
    {
        ObjectiveCheck = false;
        ObjectiveChecker();
    }

    public void activatePauseMenu()//called when pause buton pressed
    {
        pauseMenu.SetActive(true);


       
        try
        {
            // Any exception from the ad call is swallowed, so a failing ad does not stop the pause
            // menu from opening.
            AdsManager.Instance.ShowInterstitial(SupportedAdvertisers.Unity);
        }
        catch (System.Exception)
        {
          
        }
        // A scale of 0.1 slows the game rather than freezing it.
        Time.timeScale = 0.1f;
    }
    public void deActivatePauseMenu()// called wnen resume
    {

        Time.timeScale = 1f;
        pauseMenu.SetActive(false);
    }
    public void RestartScene()//called when replay
    {

        // Setting the scale back to 1 first matters: the WaitForSeconds in LoadingScreenFunction
        // uses scaled time, so at 0.1 the 1-second wait would last about 10 seconds.
        Time.timeScale = 1f;
        callLoadingScreen(2);
    }
    public void HomeJUmp()// goto main screen
    {

        Time.timeScale = 1f;
        callLoadingScreen(1);

    }

    void callLoadingScreen(int sceneIndex)
    {
        LoadingScreen.SetActive(true);
        LoadingTextSetter();
        StartCoroutine(LoadingScreenFunction(sceneIndex));
    }


    IEnumerator LoadingScreenFunction(int sceneIndex)
    {
        yield return new WaitForSeconds(1f);

        SceneManager.LoadScene(sceneIndex);
        yield return null;
    }


    void LoadingTextSetter()
    {

        // Yields 0 to 9, and every value has a case, so the tip text is always set.
        int random = Random.Range(0, 10);

        string TextString = null;

        switch (random)
        {
            case 0:
                TextString = "Adjust controll sensitivity from setttings";
                break;
            case 1:
                TextString = "Shoot Your enemies on time";
                break;
            case 2:
                TextString = "Never loose hope!";
                break;
            case 3:
                TextString = "Ever wanted to play VR Game without VR. Just select from controller";
                break;

            case 4:
                TextString = "Purchase Ammo by clicking the Ammo Counter in Game";
                break;

            case 5:
                TextString = "Out of Ammo, No Problem Click the Ammo Counter in Game";
                break;

            case 6:
                TextString = "Earn coins by watching Video";
                break;

            case 7:
                TextString = "Support Us BY A Good Review";
                break;

            case 8:
                TextString = "SMILE :)";
                break;

            case 9:
                TextString = "Ever wanted to play VR Game without VR. Just select from controller";
                break;


        }

        LoadingText.text = TextString;
    }


    void activateObjective()
    {

        Objective.GetComponent<Animator>().SetInteger("check", 1);
    }

    void de_activateObjective()
    {

        Objective.GetComponent<Animator>().SetInteger("check", 2);
    }

    public void ObjectiveChecker()//ectivation deactivation
    {

        // Alternates between calls: the first sends check 1 and sets the flag, and the next sends
        // check 2 and clears it.
        if (!ObjectiveCheck)
        {
            activateObjective();
            ObjectiveCheck = true;

        }
        else
        {
            de_activateObjective();
            ObjectiveCheck = false;

        }
    }

}
