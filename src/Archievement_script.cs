/*
 * Hides a hint panel on load and, if the saved coin total is zero, pauses the game and shows the
 * panel.
 */
using UnityEngine;

public class Archievement_script : MonoBehaviour
{
    public GameObject hintpanel;
   
    void Awake()
    {
        hintpanel.SetActive(false);
    }
    void Start()
    {
        if (playerPreferenceManagerScript.instance.GetTotalCoins() == 0)
        {
            Debug.Log("Agea");
            // This script never sets timeScale back, so something else has to unpause the game.
            Time.timeScale = 0.0f;
            hintpanel.SetActive(true);
        }
    }
}
