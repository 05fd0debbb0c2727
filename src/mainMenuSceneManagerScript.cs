/*
 * Drives the main menu. Buttons record a requested screen, and every frame Update runs a small
 * state machine that eases the camera toward that screen's anchor point and swaps the active
 * panels when the request changes. Screens change only through the main menu: the weapon and
 * settings screens react only to a request for the main menu. Starting play records a play count,
 * shows a random tip, then a coroutine requests an interstitial ad and loads the next scene in
 * build order. A static instance lets purchase code set adbutton, which hides the remove-ads
 * button.
 */
using System.Collections;
using System.Collections.Generic;
using GleyMobileAds;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class mainMenuSceneManagerScript : MonoBehaviour
{
    AsyncOperation ASO;


    public GameObject MainMenuPoint;
    public GameObject WeaponMenuPoint;
    public GameObject SettingMenuPoint;

    public GameObject MainMenuObject;
    public GameObject WeaponMenuObject;
    public GameObject SelectLevel;
    public GameObject settingMenuObject;
    public GameObject playerPreference;
    public GameObject LoadingScreen;
    public GameObject loadingDot;
    public Text LoadingText;


    public GameObject Camera;

    public AudioClip ClickSound;

    /// <summary>
    /// Current screen: 0 main, 1 weapon, 2 settings. It is changed only in ScreenChangerFunction.
    /// </summary>
    private int State;

    public static mainMenuSceneManagerScript instance = null;

    /// <summary>
    /// Requested screen: 1 main, 2 weapon, 3 settings. It starts at 1, so the main menu stays in
    /// place until a button asks for another screen.
    /// </summary>
    public int StateCheck = 1;

    /// <summary>
    /// Lerp factor per second. At 60 fps each frame covers 10/60, about 0.17, of the remaining
    /// distance, so the camera keeps closing in on its point without landing on it exactly.
    /// </summary>
    private float speed = 10f;

    public GameObject removeadsButton;
    /// <summary>
    /// Becomes 1 once ads are removed. It is read from PlayerPrefs in Start and set by the purchase
    /// handler.
    /// </summary>
    public int adbutton;


    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        // Any exception from the ads manager is caught and ignored here.
        try
        {
            AdsManager.Instance.HideBanner();
        }
        catch (System.Exception)
        {
            
           
        }

       
    }

    void Start()
    {
        adbutton = PlayerPrefs.GetInt("ads", 0);
        
        State = 0;
        MainMenuObject.SetActive(true);
       
    }

  
    void Update()
    {
        ScreenChangerFunction();

        // This only hides the button and never shows it again.
        if(adbutton == 1)
        {
            removeadsButton.SetActive(false);
        }
    }

    /// <summary>
    /// Panels are switched directly; State and the camera target stay unchanged.
    /// </summary>
    public void LevelSelection()
    {
        GetComponent<AudioSource>().PlayOneShot(ClickSound);

        MainMenuObject.SetActive(false);
        WeaponMenuObject.SetActive(false);
        SelectLevel.SetActive(true);
    }

    public void WeaponSelect()
    {
        GetComponent<AudioSource>().PlayOneShot(ClickSound);
        MainMenuObject.SetActive(false);
        WeaponMenuObject.SetActive(true);
    }


    private void ScreenChangerFunction()
    {
        // Example: in State 0 with StateCheck set to 3, State becomes 2 and the settings panel
        // appears, then the camera eases toward SettingMenuPoint over the next frames. In State 1,
        // a request of 3 is ignored until 1 is requested.
        switch (State)
        {
            case 0:
                Camera.transform.position = Vector3.Lerp(Camera.transform.position, MainMenuPoint.transform.position, Time.deltaTime * speed);
                if (StateCheck == 2)
                {
                    MainMenuObject.SetActive(false);
                    WeaponMenuObject.SetActive(true);
                 


                    State = 1;
                }

                else if (StateCheck == 3)
                {
                    State = 2;

                    MainMenuObject.SetActive(false);
                    settingMenuObject.SetActive(true);



                }


                break;

            case 1:
                Camera.transform.position = Vector3.Lerp(Camera.transform.position, WeaponMenuPoint.transform.position, Time.deltaTime * speed);
                if (StateCheck == 1)
                {
                    Debug.Log("1");

                    MainMenuObject.SetActive(true);
                    WeaponMenuObject.SetActive(false);

                    
                    State = 0;
                    Debug.Log("One");
                   

                }

                break;


            case 2:
                Camera.transform.position = Vector3.Lerp(Camera.transform.position, SettingMenuPoint.transform.position, Time.deltaTime * speed);
                if (StateCheck == 1)
                {

                    State = 0;
                    MainMenuObject.SetActive(true);
                    settingMenuObject.SetActive(false);
                }

                break;
        }

    }
    /// <summary>
    /// This only records the request; Update applies it on the next frame.
    /// </summary>
    public void StateCheckerSetterFunction(int stateCheck)
    {

        GetComponent<AudioSource>().PlayOneShot(ClickSound);
        StateCheck = stateCheck;
    }
    public void GamePlayJump()
    {
        GetComponent<AudioSource>().PlayOneShot(ClickSound);
        // The playerPreference object needs a playerPreferenceManagerScript component, otherwise
        // GetComponent returns null and this call throws.
        playerPreference.GetComponent<playerPreferenceManagerScript>().SetTimesPlayed();
        LoadingTextSetter();
        WeaponMenuObject.SetActive(false);
        LoadingScreen.SetActive(true);          

        StartCoroutine(LoadingScreenFunction());


    }

    public void QuitGame()
    {
        GetComponent<AudioSource>().PlayOneShot(ClickSound);
        Application.Quit();
    }

    public void DemoSceneJump()
    {
        GetComponent<AudioSource>().PlayOneShot(ClickSound);
        // Loads build index 2 through the older LoadLevel API.
        Application.LoadLevel(2);
    }


    /// <summary>
    /// Each axis is checked on its own, so the test is a box rather than a sphere. With a tolerance
    /// of 0.6, the points (0,0,0) and (0.5,0.5,0.5) pass even though they are about 0.87 apart.
    /// </summary>
    public bool Approximately(Vector3 me, Vector3 other, float allowedDifference)
    {
        var dx = me.x - other.x;
        if (Mathf.Abs(dx) > allowedDifference)
            return false;

        var dy = me.y - other.y;
        if (Mathf.Abs(dy) > allowedDifference)
            return false;

        var dz = me.z - other.z;
        return Mathf.Abs(dz) <= allowedDifference;
    }


    IEnumerator LoadingScreenFunction()
    {
        // The ad is requested before the one-second wait, and the game scene must directly follow
        // this menu in the build order.
        AdsManager.Instance.ShowInterstitial(SupportedAdvertisers.Unity);
 
        Debug.Log("Loading");
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        yield return null;



    }

    void LoadingTextSetter()
    {
        // The integer overload excludes the maximum, so this gives 0 to 9, one value per case.
        // Cases 3 and 9 share the same tip, so it appears twice as often.
        int random = Random.Range(0,10);
        string Text ="";

        switch (random)
        {
            case 0:
                Text = "Adjust controll sensitivity from setttings";
                break;

            case 1:
                Text = "Shoot Your enemies on time";
                break;
            case 2:

                Text = "Never loose hope!";
                break;

            case 3:
                Text = "Ever wanted to play VR Game without VR. Just select from controller";
                break;

            case 4:
                Text = "Purchase Ammo by clicking the Ammo Counter in Game";
                break;

            case 5:
                Text = "Out of Ammo, No Problem Click the Ammo Counter in Game";
                break;

            case 6:
                Text = "Earn coins by watching Video";
                break;

            case 7:
                Text = "Support Us BY A Good Review";
                break;

            case 8:
                Text = "SMILE :)";
                break;

            case 9:
                Text = "Ever wanted to play VR Game without VR. Just select from controller";
                break;
        }
        LoadingText.text = Text; 
    }
}
