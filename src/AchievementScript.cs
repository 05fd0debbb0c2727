/*
 * Reads the saved total zombie kill count once at start and marks each milestone already reached
 * by swapping the sprite on that achievement's child "Lock" image for the tick sprite. The
 * fourteen thresholds rise from 20 to 2000, and the checks are independent, so reaching a higher
 * milestone also ticks every lower one.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementScript : MonoBehaviour {

    public GameObject[] achievements;
    public GameObject playerPreference;
    public Sprite tick;

    /// <summary>
    /// Read only in Start, so kills made while this object is alive do not change the ticks until a
    /// new instance starts.
    /// </summary>
    int totalZombiesKilled;

    // Use this for initialization
    void Start () {

        // The playerPreference object must carry a playerPreferenceManagerScript, or this lookup
        // fails before any tick is set.
        totalZombiesKilled = playerPreference.GetComponent<playerPreferenceManagerScript>().GetTotalZombieKill();

        // With a total of 160, the checks for 20, 50, 100 and 150 pass and slots 0 to 3 are
        // ticked, and every check from 200 upward fails.
        if(totalZombiesKilled >= 20) {
            // Each achievement needs a direct child named exactly "Lock" with an Image. The array
            // needs an entry for every index whose threshold is reached, or the indexing throws.
            achievements[0].transform.Find("Lock").GetComponent<Image>().sprite = tick;
        }

        if (totalZombiesKilled >= 50) {
            achievements[1].transform.Find("Lock").GetComponent<Image>().sprite = tick;
        }

        if(totalZombiesKilled >= 100) {
            achievements[2].transform.Find("Lock").GetComponent<Image>().sprite = tick;
        }

        if(totalZombiesKilled >= 150) {
            achievements[3].transform.Find("Lock").GetComponent<Image>().sprite = tick;
        }

        if(totalZombiesKilled >= 200) {
            achievements[4].transform.Find("Lock").GetComponent<Image>().sprite = tick;
        }

        if(totalZombiesKilled >= 300) {
            achievements[5].transform.Find("Lock").GetComponent<Image>().sprite = tick;
        }

        if(totalZombiesKilled >= 400) {
            achievements[6].transform.Find("Lock").GetComponent<Image>().sprite = tick;
        }

        if(totalZombiesKilled >= 500) {
            achievements[7].transform.Find("Lock").GetComponent<Image>().sprite = tick;
        }

        if(totalZombiesKilled >= 600) {
            achievements[8].transform.Find("Lock").GetComponent<Image>().sprite = tick;
        }

        if(totalZombiesKilled >= 700) {
            achievements[9].transform.Find("Lock").GetComponent<Image>().sprite = tick;
        }

        if(totalZombiesKilled >= 800) {
            achievements[10].transform.Find("Lock").GetComponent<Image>().sprite = tick;
        }

        if(totalZombiesKilled >= 900) {
            achievements[11].transform.Find("Lock").GetComponent<Image>().sprite = tick;
        }

        // The gaps widen here, from 900 to 1400 and then to 2000.
        if(totalZombiesKilled >= 1400) {
            achievements[12].transform.Find("Lock").GetComponent<Image>().sprite = tick;
        }

        if(totalZombiesKilled >= 2000) {
            achievements[13].transform.Find("Lock").GetComponent<Image>().sprite = tick;
        }
    }
}
