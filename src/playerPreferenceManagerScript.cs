using UnityEngine;

/// <summary>
/// Keeps the player's all-time totals in PlayerPrefs. Each Set adds its argument to the stored
/// total, so a negative value spends. Coins are kept under "TotalCash", the key LevelTrigger
/// shows and charges.
/// </summary>
public class playerPreferenceManagerScript : MonoBehaviour
{
    public static playerPreferenceManagerScript instance;

    void Awake()
    {
        instance = this;
    }

    public int GetTotalZombieKill()
    {
        return PlayerPrefs.GetInt("TotalZombieKill", 0);
    }

    public void SetTotalZombieKill(int kills)
    {
        PlayerPrefs.SetInt("TotalZombieKill", GetTotalZombieKill() + kills);
    }

    public int GetTotalCoins()
    {
        return PlayerPrefs.GetInt("TotalCash", 0);
    }

    public void SetTotalCoins(int coins)
    {
        PlayerPrefs.SetInt("TotalCash", GetTotalCoins() + coins);
    }

    public int GetTotalGolds()
    {
        return PlayerPrefs.GetInt("TotalGolds", 0);
    }

    public void SetTotalGolds(int golds)
    {
        PlayerPrefs.SetInt("TotalGolds", GetTotalGolds() + golds);
    }

    public void SetTimesPlayed()
    {
        PlayerPrefs.SetInt("TimesPlayed", PlayerPrefs.GetInt("TimesPlayed", 0) + 1);
    }
}
