/*
 * Opens and closes four UI panels by setting the integer parameter "check" on each panel's
 * Animator: 1 opens it and 2 closes it. Each public checker flips a bool for its panel and sends
 * the matching value. The achievement, rank and earn-coin checkers also close whichever of the
 * other two is flagged open, so when driven only through these methods at most one of those three
 * is shown at a time. The credit panel toggles on its own. All flags start false, so the first
 * call on any panel opens it.
 */
using UnityEngine;

public class AchievementRankManager : MonoBehaviour
{
    public GameObject achievement, rank, credit, Earncoin;

    /// <summary>
    /// Each flag is true while its panel was last sent 1, and the checkers read it to choose
    /// between opening and closing.
    /// </summary>
    bool AchievementCheck, RankCheck, CreditCheck, EarnCoinCheck;

    public AudioClip ClickSound;

    /// <summary>
    /// Every activate and de_activate helper looks up the Animator on each call, so each target
    /// object needs an Animator with an integer parameter named check.
    /// </summary>
    void activateEarnCoins()
    {
        Earncoin.GetComponent<Animator>().SetInteger("check", 1);
    }

    void de_activateEarnCoins()
    {
        Earncoin.GetComponent<Animator>().SetInteger("check", 2);
    }

    void activateCredit()
    {
        credit.GetComponent<Animator>().SetInteger("check", 1);
    }

    void de_activateCredit()
    {
        credit.GetComponent<Animator>().SetInteger("check", 2);
    }

    void activateRank()
    {
        rank.GetComponent<Animator>().SetInteger("check", 1);
    }

    void de_activateRank()
    {
        rank.GetComponent<Animator>().SetInteger("check", 2);
    }

    void activateAchievement()
    {
        achievement.GetComponent<Animator>().SetInteger("check", 1);
    }

    void de_activateAchievement()
    {
        achievement.GetComponent<Animator>().SetInteger("check", 2);
    }

    /// <summary>
    /// Credit toggles by itself, leaves the other three panels untouched and plays no click sound.
    /// </summary>
    public void CreditChecker()
    {
        if (!CreditCheck)
        {
            activateCredit();
            CreditCheck = true;
        }
        else
        {
            de_activateCredit();
            CreditCheck = false;
        }
    }

    public void AchievementChecker()
    {
        // The sound plays on every press, whether it opens or closes, and needs an AudioSource on
        // this object.
        GetComponent<AudioSource>().PlayOneShot(ClickSound);
        if (!AchievementCheck)
        {
            activateAchievement();
            AchievementCheck = true;

            // A panel is only sent 2 when its flag says it is open, so a closed panel's Animator
            // is not told to close again.
            if (RankCheck == true)
            {
                de_activateRank();
                RankCheck = false;
            }

            if (EarnCoinCheck == true)
            {
                de_activateEarnCoins();
                EarnCoinCheck = false;
            }
        }
        else
        {
            de_activateAchievement();
            AchievementCheck = false;
        }
    }

    public void RankChecker()
    {
        GetComponent<AudioSource>().PlayOneShot(ClickSound);
        if (!RankCheck)
        {
            activateRank();
            RankCheck = true;

            if (AchievementCheck == true)
            {
                de_activateAchievement();
                AchievementCheck = false;
            }

            if (EarnCoinCheck == true)
            {
                de_activateEarnCoins();
                EarnCoinCheck = false;
            }
        }
        else
        {
            de_activateRank();
            RankCheck = false;
        }
    }

    /// <summary>
    /// Works like AchievementChecker for the earn-coin panel, but without the click sound.
    /// </summary>
    public void EarnCoinChecker()
    {
        if (!EarnCoinCheck)
        {
            activateEarnCoins();
            EarnCoinCheck = true;

            if (AchievementCheck == true)
            {
                de_activateAchievement();
                AchievementCheck = false;
            }

            if (RankCheck == true)
            {
                de_activateRank();
                RankCheck = false;
            }
        }
        else
        {
            de_activateEarnCoins();
            EarnCoinCheck = false;
        }
    }
}
