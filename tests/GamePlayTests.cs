/*
 * Plays the GamePlay scene and checks spawning, the clock, ammo buying, the pause menu, level
 * dialogs, game over results and level unlocking. Most tests call Game.Reset and seed PlayerPrefs,
 * then use Game.Start or Game.Playing, which do not reset again, so the seeded values reach the
 * scene. Playing also closes the first game's hint so time keeps running. The assertions read UI
 * text, PlayerPrefs, the time scale and the active scene index.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GamePlayTests
{
    /// <summary>
    /// Returns the player's unit bank whose unit type has this name; First throws if there is no
    /// such bank, which fails the test.
    /// </summary>
    static vp_UnitBankInstance Bank(string name)
    {
        return Game.Obj("Player").GetComponent<vp_PlayerInventory>().InternalUnitBanks.First(b => b.UnitType.name == name);
    }

    [Fact]
    public void GameStartsAtASpawnPointWithOnlyItsEnemyGroupAndABanner()
    {
        string output = Game.Play("GamePlay", "wait 0.1");
        // Only one enemy group is spawned, so whichever EnemySpawn exists decides the group index
        // the rest of the test expects.
        int group = Game.Obj("EnemySpawn0") != null ? 0 : 1;
        Assert.Null(Game.Obj("EnemySpawn" + (1 - group)));
        Assert.Equal(Game.Obj("PlayerSpawn" + group).transform.position, Game.Obj("Player").transform.position);
        Assert.Contains("ad: banner TOP Banner", output);
    }

    [Fact]
    public void ClockTicksEachSecondAndStopsAfterThePlayersDeath()
    {
        Game.Reset();
        Game.Playing("wait 3");
        Assert.Equal("00:02", Game.Text("Time"));

        // Ten hits are meant to kill the player; the clock text read after that must stay the same
        // through three more seconds.
        Game.Run(Enumerable.Repeat("hit Player", 10).Append("wait 3").ToArray());
        string stopped = Game.Text("Time");
        Game.Run("wait 3");
        Assert.Equal(stopped, Game.Text("Time"));
    }

    [Fact]
    public void AmmoIsBoughtForTheHeldWeaponWithGold()
    {
        Game.Reset();
        // Seeded after Reset, so Playing starts with 3 gold; buying for the held weapon leaves 1,
        // so 10 bullets cost 2.
        PlayerPrefs.SetInt("TotalGolds", 3);
        string output = Game.Playing("click Player SetCheck", "wait 0.1");
        Assert.Equal(10, Bank("Bullet").Count);
        Assert.Equal("1", Game.Text("Golds"));
        Assert.Contains("sound: coin", output);
    }

    [Theory]
    [InlineData("2AK47", "MachinegunBullet", 10, 3)]
    [InlineData("3Shotgun", "ShotgunShell", 6, 4)]
    [InlineData("4GrenadeThrow", "Grenade", 1, 6)]
    public void EachWeaponHasItsAmmoAndPrice(string weapon, string bank, int count, int price)
    {
        Game.Reset();
        PlayerPrefs.SetInt("TotalGolds", 10);
        Game.Playing("weapon " + weapon, "click Player SetCheck", "wait 0.1");
        Assert.Equal(count, Bank(bank).Count);
        Assert.Equal(10 - price, PlayerPrefs.GetInt("TotalGolds"));
    }

    [Fact]
    public void AmmoNeedsMoreGoldThanThePriceAndAKnownWeapon()
    {
        Game.Reset();
        // With 2 gold, equal to the bullet price, nothing is bought and the gold is kept; the
        // knife then buys nothing even with 10.
        PlayerPrefs.SetInt("TotalGolds", 2);
        Game.Playing("click Player SetCheck", "wait 0.1");
        Assert.Equal(0, Bank("Bullet").Count);
        Assert.Equal(2, PlayerPrefs.GetInt("TotalGolds"));

        PlayerPrefs.SetInt("TotalGolds", 10);
        Game.Run("weapon 5Knife", "click Player SetCheck", "wait 0.1");
        Assert.Equal(10, PlayerPrefs.GetInt("TotalGolds"));
    }

    [Fact]
    public void PauseMenuPausesResumesRestartsAndGoesHome()
    {
        Game.Reset();
        // Pausing sets the objective animator's check to 1, slows time to 0.1 and prints a Unity
        // interstitial.
        string output = Game.Playing("click PauseManager activatePauseMenu");
        Assert.Equal(1, Game.Check("Objective"));
        Assert.NotNull(Game.Obj("PauseMenu"));
        Assert.Equal(0.1f, Time.timeScale);
        Assert.Contains("ad: interstitial Unity", output);

        Game.Run("click PauseManager deActivatePauseMenu", "click PauseManager ObjectiveChecker");
        Assert.Null(Game.Obj("PauseMenu"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(2, Game.Check("Objective"));

        // Restart shows loading text at once, but scene 2 is checked only after a 1.1 second wait.
        Game.Run("click PauseManager activatePauseMenu", "click PauseManager RestartScene");
        Assert.NotEqual("", Game.Text("LoadingText"));
        Game.Run("wait 1.1");
        Assert.Equal(2, Engine.ActiveScene);
        Assert.Null(Game.Obj("PauseMenu"));

        Game.Run("click PauseManager activatePauseMenu", "click PauseManager HomeJUmp", "wait 1.1");
        Assert.Equal(1, Engine.ActiveScene);
        Assert.Equal(1f, Time.timeScale);
    }

    [Theory]
    [InlineData(30, "15", "25", 12, 3, "1", 0.9f, 0.9f)]
    [InlineData(450, "60", "7", 3, 10, "6", 1f, 1f)]
    [InlineData(2500, "0", "0", 0, 0, "14", 1f, 1f)]
    public void GameOverShowsAndStoresTheGamesResults(int stored, string kills, string score, int coins, int golds, string rank, float achievementFill, float rankFill)
    {
        Game.Reset();
        PlayerPrefs.SetInt("TotalZombieKill", stored);
        Game.Playing("wait 1.1");
        // Kills and Score are written straight into the HUD before the ship is touched, so the
        // game over dialog must copy these values.
        Game.Obj("Kills").GetComponent<UnityEngine.UI.Text>().text = kills;
        Game.Obj("Score").GetComponent<UnityEngine.UI.Text>().text = score;
        Game.Run("touch Ship", "wait 0.1");

        Assert.Equal(Game.Text("Time"), Game.Text("DialogTime"));
        Assert.Equal(score, Game.Text("DialogScore"));
        Assert.Equal(kills, Game.Text("DialogKills"));
        Assert.Equal(coins.ToString(), Game.Text("DialogCoins"));
        Assert.Equal(golds.ToString(), Game.Text("DialogGolds"));
        Assert.Equal(rank, Game.Text("DialogRank"));
        Assert.Equal(achievementFill, Game.Obj("AchievementBar").GetComponent<UnityEngine.UI.Image>().fillAmount, 3);
        Assert.Equal(rankFill, Game.Obj("RankBar").GetComponent<UnityEngine.UI.Image>().fillAmount, 3);
        Assert.Equal(coins, PlayerPrefs.GetInt("TotalCash"));
        // Stored kills grow by the shown kills; for example, 30 plus 15 is saved as 45.
        Assert.Equal(stored + int.Parse(kills), PlayerPrefs.GetInt("TotalZombieKill"));
        Assert.Equal(golds, PlayerPrefs.GetInt("TotalGolds"));
    }

    [Fact]
    public void FirstGameHintStopsTimeOnlyWithNoCoins()
    {
        Game.Play("GamePlay", "wait 0.1");
        Assert.NotNull(Game.Obj("HintPanel"));
        Assert.Equal(0f, Time.timeScale);

        // The second run uses Start after Reset, because Play would reset again and wipe the
        // seeded TotalCash that keeps the hint away.
        Game.Reset();
        PlayerPrefs.SetInt("TotalCash", 5);
        Game.Start("GamePlay", "wait 0.1");
        Assert.Null(Game.Obj("HintPanel"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void LevelSetupShowsTheStoredLevelAndHidesTheDialogs()
    {
        Game.Reset();
        PlayerPrefs.SetInt("Level", 3);
        Game.Start("GamePlay", "wait 0.1");
        // Among objects named PlayerPos or Level, only the stored level's pair is active, in this
        // order.
        Assert.Equal(new[] { "PlayerPos3", "Level3" }, Engine.ActiveObjects().Select(o => o.name).Where(n => n.StartsWith("PlayerPos") || n.StartsWith("Level")).ToArray());
        Assert.All(new[] { "PauseDialog", "LevelComplete", "GameOver", "ExitDialog" }, d => Assert.Null(Game.Obj(d)));
        Assert.Equal(120f, Game.Obj("GameManager").GetComponent<GameManager>().timervalue);
    }

    [Fact]
    public void LevelDialogsPauseResumeAndLeave()
    {
        Game.Reset();
        PlayerPrefs.SetInt("TotalCash", 1);
        // ClickEvents indexes: 0 pauses and 1 resumes, 5 prints a store link, 4 goes to scene 1
        // and saves Level and Next as 1, 2 reloads scene 2, and 3 goes to scene 1. Every exit
        // restores the time scale to 1.
        Game.Playing("click GameManager ClickEvents 0");
        Assert.NotNull(Game.Obj("PauseDialog"));
        Assert.Equal(0f, Time.timeScale);
        Game.Run("click GameManager ClickEvents 1");
        Assert.Null(Game.Obj("PauseDialog"));
        Assert.Equal(1f, Time.timeScale);

        // Escape opens the exit dialog after a frame. ExitNo closes it, and ExitYes, tried later
        // from a paused game, leaves for scene 1.
        Game.Run("key Escape", "wait 0.1");
        Assert.NotNull(Game.Obj("ExitDialog"));
        Game.Run("click GameManager ExitNo");
        Assert.Null(Game.Obj("ExitDialog"));

        Assert.Contains("open url: itms-apps://", Game.Run("click GameManager ClickEvents 5"));
        Game.Run("click GameManager ClickEvents 0", "click GameManager ClickEvents 4", "wait 0.1");
        Assert.Equal(1, Engine.ActiveScene);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.Equal(1, PlayerPrefs.GetInt("Next"));

        Game.Run("scene GamePlay", "wait 0.1", "click GameManager ClickEvents 0", "key Escape", "wait 0.1", "click GameManager ExitYes", "wait 0.1");
        Assert.Equal(1, Engine.ActiveScene);
        Assert.Equal(1f, Time.timeScale);

        Game.Run("scene GamePlay", "wait 0.1", "click GameManager ClickEvents 0", "click GameManager ClickEvents 2", "wait 0.1");
        Assert.Equal(2, Engine.ActiveScene);
        Assert.Equal(1f, Time.timeScale);
        Game.Run("click GameManager ClickEvents 0", "click GameManager ClickEvents 3", "wait 0.1");
        Assert.Equal(1, Engine.ActiveScene);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void RingCompletesTheLevelEnemyCostsCashShipEndsTheGame()
    {
        Game.Reset();
        // Touching an enemy takes 50 cash, so 30 becomes -20 in PlayerPrefs and on screen; a
        // second touch of the same enemy takes nothing.
        PlayerPrefs.SetInt("TotalCash", 30);
        Game.Start("GamePlay", "wait 0.1");
        Assert.Equal("30", Game.Text("Cash"));
        Game.Run("touch Enemy");
        Assert.Equal(-20, PlayerPrefs.GetInt("TotalCash"));
        Assert.Equal("-20", Game.Text("Cash"));
        Game.Run("touch Enemy");
        Assert.Equal(-20, PlayerPrefs.GetInt("TotalCash"));

        // The ring saves UnlockLevel 1, mutes audio and makes the player's rigidbody kinematic at
        // once. LevelComplete appears only between 1.9 and 2.1 seconds.
        Game.Run("touch Ring", "wait 1.9");
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockLevel"));
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(GameObject.FindWithTag("Player").GetComponent<Rigidbody>().isKinematic);
        Assert.Null(Game.Obj("LevelComplete"));
        Game.Run("wait 0.2");
        Assert.NotNull(Game.Obj("LevelComplete"));

        Game.Run("touch Ship", "wait 0.1");
        Assert.NotNull(Game.Obj("GameOver"));
    }

    [Theory]
    [InlineData(1, 3, 3)]
    [InlineData(3, 3, 4)]
    [InlineData(11, 11, 12)]
    public void RingUnlocksTheNextLevelOnlyFromTheLatestLevel(int level, int unlocked, int expected)
    {
        Game.Reset();
        PlayerPrefs.SetInt("TotalCash", 1);
        PlayerPrefs.SetInt("Level", level);
        PlayerPrefs.SetInt("UnlockLevel", unlocked);
        Game.Start("GamePlay", "wait 0.1", "touch Ring");
        Assert.Equal(expected, PlayerPrefs.GetInt("UnlockLevel"));
    }
}
