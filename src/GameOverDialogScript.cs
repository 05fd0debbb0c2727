/*
 * Fills the game-over dialog from the in-game HUD texts. It turns the score into coins and the
 * session's kills into a gold reward, stores both through playerPreferenceManagerScript, and sets
 * the rank and achievement progress bars. All of it runs once in Start. The all-time kill count is
 * read before the session's kills are stored. That earlier total picks a bracket, and the
 * bracket's upper value divides the combined kills to give each bar's fill. The HUD score and kill
 * texts must hold plain integers, or int.Parse throws.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverDialogScript : MonoBehaviour
{

    public Text GameTime;//Time of game play
    public Text GameScoreText;//GameScore
    public Text GameZombiesKilled;//Kills in game

    public Text DialogZombiesKilled;//Dialog Zombie Killed
    public Text DialogScoreText;//Game Score Text
    public Text DialogTimeText;//Time of game Score
    public Text DialogCoinsText;//Coin Score


    public GameObject DialogRankProgress;//rank image advancement
    public GameObject DialogAchievementProgress;//Achievement image advancment

    public GameObject playerPreference;//for storing peferences

    /// <summary>
    /// Only the two upper values are assigned, and each stays 0 when no bracket matches.
    /// </summary>
    int RankLowerValue, RankUpperValue, AchievementLowerValue, AchievementUpperValue;//lower and Upper poitn of advancement image

    public Text currentRank;

    /// <summary>
    /// Rank number shown in currentRank, from 0 to 14 according to thresholds on the all-time
    /// count.
    /// </summary>
    int addrank;


    
    int killed;
    public Text Golds;
    /// <summary>
    /// Gold earned this session; it stays 0 when no tier matches.
    /// </summary>
    int totalGold = 0;
    void Start()
    {
        // Read first, so this count excludes the session kills stored a few lines below.
        int totalKilled = playerPreference.GetComponent<playerPreferenceManagerScript>().GetTotalZombieKill();//get all time total killed

        DialogTimeText.text = GameTime.text;//assigning Time
        DialogScoreText.text = GameScoreText.text;//assigning Score Text
        // Integer division, so a score of 15 gives 7 coins.
        int scoreInt = int.Parse(GameScoreText.text) / 2;

        DialogCoinsText.text = scoreInt.ToString();//coins equal scorecoindiwded by 2
        DialogZombiesKilled.text = GameZombiesKilled.text;//zombie killed in gameplay

        // Session kill count, used for the gold tiers.
        killed = int.Parse(GameZombiesKilled.text);



        playerPreference.GetComponent<playerPreferenceManagerScript>().SetTotalCoins(scoreInt);//settting all time coins of player

        playerPreference.GetComponent<playerPreferenceManagerScript>().SetTotalZombieKill(int.Parse(GameZombiesKilled.text));// setting all time killed zombies

        Debug.Log(killed);

        //for golds
       if (killed >= 10 && killed <= 20)//gold
        {
            // The tiers are separate ifs with disjoint ranges, so at most one applies. 10 to 20
            // kills give 3 gold, 21 to 50 give 7, and so on up to 50 gold for 1001 to 2000. Fewer
            // than 10 or more than 2000 give none. Example: 35 kills give 7.
            playerPreference.GetComponent<playerPreferenceManagerScript>().SetTotalGolds(3);
            totalGold = 3;
            Debug.Log("3");
        }
        if (killed >= 21 && killed <= 50)//gold
        {
            playerPreference.GetComponent<playerPreferenceManagerScript>().SetTotalGolds(7);
            totalGold = 7;
        }

        if (killed >= 51 && killed <= 100)//gold
        {
            playerPreference.GetComponent<playerPreferenceManagerScript>().SetTotalGolds(10);
            totalGold = 10;
        }
        if (killed >= 101 && killed <= 200)//gold
        {
            playerPreference.GetComponent<playerPreferenceManagerScript>().SetTotalGolds(15);
            totalGold = 15;
        }
        if (killed >= 201 && killed <= 500)//gold
        {
            playerPreference.GetComponent<playerPreferenceManagerScript>().SetTotalGolds(20);
            totalGold = 20;
        }
        if (killed >= 501 && killed <= 1000)//gold
        {
            playerPreference.GetComponent<playerPreferenceManagerScript>().SetTotalGolds(25);
            totalGold = 25;
        }
        if (killed >= 1001 && killed <= 2000)//gold
        {
            playerPreference.GetComponent<playerPreferenceManagerScript>().SetTotalGolds(50);
            totalGold = 50;
        }


        // In this else-if chain the first matching range wins, even where later ranges overlap. 45
        // falls in 21 to 50 and gives 50, and 90 falls in 41 to 100 and gives 100. Above 2000 no
        // branch matches.
        if (totalKilled >= 0 && totalKilled <= 20)
        {

            AchievementUpperValue = 20;

        }
        else if (totalKilled >= 21 && totalKilled <= 50)
        {

            AchievementUpperValue = 50;
        }

        else if (totalKilled >= 41 && totalKilled <= 100)
        {

            AchievementUpperValue = 100;
        }
        else if (totalKilled >= 81 && totalKilled <= 150)
        {

            AchievementUpperValue = 150;
        }
        else if (totalKilled >= 121 && totalKilled <= 200)
        {

            AchievementUpperValue = 200;
        }
        else if (totalKilled >= 161 && totalKilled <= 200)
        {

            AchievementUpperValue = 200;
        }
        else if (totalKilled >= 201 && totalKilled <= 240)
        {

            AchievementUpperValue = 240;
        }
        else if (totalKilled >= 241 && totalKilled <= 280)
        {

            AchievementUpperValue = 280;
        }
        else if (totalKilled >= 281 && totalKilled <= 300)
        {

            AchievementUpperValue = 300;
        }
        else if (totalKilled >= 301 && totalKilled <= 500)
        {

            AchievementUpperValue = 500;
        }
        
        else if (totalKilled >= 501 && totalKilled <= 800)
        {

            AchievementUpperValue = 800;
        }
        else if (totalKilled >= 801 && totalKilled <= 900)
        {

            AchievementUpperValue = 900;
        }
        else if (totalKilled >= 901 && totalKilled <= 1400)
        {

            AchievementUpperValue = 1400;
        }
        else if (totalKilled >= 1401 && totalKilled <= 2000)
        {

            AchievementUpperValue = 2000;
        }

       



        
        // Kept as a float so the division below is not integer division. Example: 30 earlier kills
        // plus 15 this game over an upper value of 50 gives a fill of 0.9.
        float total = totalKilled + int.Parse(GameZombiesKilled.text);

        total = total / AchievementUpperValue;

        DialogAchievementProgress.GetComponent<Image>().fillAmount = total;




        // Rank brackets step by 100 from 200 to 1000, then by 500; 400 is caught by the 301 to 400
        // branch first.
        if (totalKilled >= 0 && totalKilled <= 20)
        {

            RankUpperValue = 20;
        }
        else if (totalKilled >= 21 && totalKilled <= 50)
        {

            RankUpperValue = 50;
        }

        else if (totalKilled >= 51 && totalKilled <= 100)
        {

            RankUpperValue = 100;
        }
        else if (totalKilled >= 101 && totalKilled <= 200)
        {

            RankUpperValue = 200;
        }
        else if (totalKilled >= 201 && totalKilled <= 300)
        {

            RankUpperValue = 300;
        }
        else if (totalKilled >= 301 && totalKilled <= 400)
        {

            RankUpperValue = 400;
        }
        else if (totalKilled >= 400 && totalKilled <= 500)
        {

            RankUpperValue = 500;
        }
        else if (totalKilled >= 501 && totalKilled <= 600)
        {

            RankUpperValue = 600;
        }
        else if (totalKilled >= 601 && totalKilled <= 700)
        {

            RankUpperValue = 700;
        }
        else if (totalKilled >= 701 && totalKilled <= 800)
        {
            RankUpperValue = 800;
        }
        else if (totalKilled >= 801 && totalKilled <= 900)
        {

            RankUpperValue = 900;
        }
        else if (totalKilled >= 901 && totalKilled <= 1000)
        {

            RankUpperValue = 1000;
        }
        else if (totalKilled >= 1001 && totalKilled <= 1500)
        {

            RankUpperValue = 1500;
        }
        else if (totalKilled >= 1501 && totalKilled <= 2000)
        {

            RankUpperValue = 2000;
        }

        // The ifs are independent and ascending, so the last threshold passed sets the rank: 250
        // gives 4. Below 20 the rank stays 0.
        if (totalKilled >= 20)
            addrank = 1;
        if (totalKilled >= 50)
            addrank = 2;
        if (totalKilled >= 100)
            addrank = 3;
        if (totalKilled >= 200)
            addrank = 4;
        if (totalKilled >= 300)
            addrank = 5;
        if (totalKilled >= 400)
            addrank = 6;
        if (totalKilled >= 500)
            addrank = 7;
        if (totalKilled >= 600)
            addrank = 8;
        if (totalKilled >= 700)
            addrank = 9;
        if (totalKilled >= 800)
            addrank = 10;
        if (totalKilled >= 900)
            addrank = 11;
        if (totalKilled >= 1000)
            addrank = 12;
        if (totalKilled >= 1500)
            addrank = 13;
        if (totalKilled >= 2000)
            addrank = 14;


        Debug.Log("total Killed " + totalKilled + " " + int.Parse(GameZombiesKilled.text) + " Achievement" + RankUpperValue);
        Debug.Log("Rank " + addrank);

        currentRank.text = addrank.ToString();

        Golds.text = totalGold.ToString();

        // The same combined count over the rank bracket: 250 earlier kills plus 20 this game gives
        // 270 / 300 = 0.9.
        total = totalKilled + int.Parse(GameZombiesKilled.text);
        total = total / RankUpperValue;

        DialogRankProgress.GetComponent<Image>().fillAmount = total;

        


    }


}
