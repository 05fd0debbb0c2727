/*
 * Plays the MainMenu scene and checks camera moves between menu screens, the play, demo and quit
 * buttons, the info panels, achievement ticks, purchase handling and the Approximately helper.
 * Most checks click menu methods through typed commands, then read back objects, texts, animator
 * values and PlayerPrefs.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    static Vector3 Camera() { return Game.Obj("Camera").transform.position; }

    [Fact]
    public void MenuScreensGlideToTheirPointAndSwapPanels()
    {
        // State 2 glides the camera to x 10, state 3 to x -10 and state 1 back to 0, each within
        // two decimal places after a second, and swaps the active panel.
        string output = Game.Play("MainMenu", "click Menu StateCheckerSetterFunction 2", "wait 1");
        Assert.Contains("sound: click", output);
        Assert.Equal(10f, Camera().x, 2);
        Assert.Null(Game.Obj("MainMenuPanel"));
        Assert.NotNull(Game.Obj("WeaponMenu"));

        Game.Run("click Menu StateCheckerSetterFunction 1", "wait 1", "click Menu StateCheckerSetterFunction 3", "wait 1");
        Assert.Equal(-10f, Camera().x, 2);
        Assert.NotNull(Game.Obj("Settings"));
        Assert.Null(Game.Obj("WeaponMenu"));

        Game.Run("click Menu StateCheckerSetterFunction 1", "wait 1");
        Assert.Equal(0f, Camera().x, 2);
        Assert.NotNull(Game.Obj("MainMenuPanel"));
        Assert.Null(Game.Obj("Settings"));

        Game.Run("click Menu WeaponSelect");
        Assert.Null(Game.Obj("MainMenuPanel"));
        Assert.NotNull(Game.Obj("WeaponMenu"));

        Game.Run("click Menu LevelSelection");
        Assert.Null(Game.Obj("WeaponMenu"));
        Assert.NotNull(Game.Obj("SelectLevel"));
    }

    [Fact]
    public void PlayCountsTheGameShowsATipAndAnAdThenLoadsGamePlayAfterASecond()
    {
        // Play counts the game and prints a Unity interstitial at once; scene 2 loads between 0.9
        // and 1.1 seconds later.
        string output = Game.Play("MainMenu", "wait 0.1", "click Menu GamePlayJump");
        Assert.Equal(1, PlayerPrefs.GetInt("TimesPlayed"));
        Assert.NotEqual("", Game.Text("LoadingText"));
        Assert.Contains("ad: interstitial Unity", output);

        Game.Run("wait 0.9");
        Assert.Equal(1, Engine.ActiveScene);
        Game.Run("wait 0.2");
        Assert.Equal(2, Engine.ActiveScene);
    }

    [Fact]
    public void DemoJumpLoadsBuildIndexTwo()
    {
        Game.Play("MainMenu", "click Menu DemoSceneJump", "wait 0.1");
        Assert.Equal(2, Engine.ActiveScene);
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        Game.Reset();
        // Program.Main reads typed commands from standard input; after QuitGame it must stop
        // before it reaches the show command.
        Console.SetIn(new StringReader("wait 9\nclick Menu QuitGame\nshow\n"));
        Program.Main();
        Assert.True(Engine.HasQuit);
        Assert.DoesNotContain("> show", Game.Run());
    }

    [Fact]
    public void InfoPanelsOpenOneAtATimeAndCreditOnItsOwn()
    {
        // The check integer reads 1 for a panel just opened and 2 for one closed. Opening another
        // info panel closes the open one, while Credit changes only on its own clicks.
        Game.Play("MainMenu", "click Panels AchievementChecker", "click Panels RankChecker");
        Assert.Equal(2, Game.Check("Achievement"));
        Assert.Equal(1, Game.Check("Rank"));

        Game.Run("click Panels CreditChecker", "click Panels EarnCoinChecker");
        Assert.Equal(2, Game.Check("Rank"));
        Assert.Equal(1, Game.Check("EarnCoin"));
        Assert.Equal(1, Game.Check("Credit"));

        Game.Run("click Panels AchievementChecker");
        Assert.Equal(1, Game.Check("Achievement"));
        Assert.Equal(2, Game.Check("EarnCoin"));
        Assert.Equal(1, Game.Check("Credit"));

        Game.Run("click Panels AchievementChecker", "click Panels CreditChecker");
        Assert.Equal(2, Game.Check("Achievement"));
        Assert.Equal(2, Game.Check("Credit"));
    }

    [Fact]
    public void AchievementsAreTickedUpToTheKillsReached()
    {
        Game.Reset();
        // With 450 stored kills, the first 7 of 14 achievements are ticked and the rest stay
        // locked.
        PlayerPrefs.SetInt("TotalZombieKill", 450);
        Game.Start("MainMenu", "wait 0.1");
        string[] sprites = Enumerable.Range(1, 14)
            .Select(i => Game.Obj("Achievement" + i).transform.Find("Lock").GetComponent<Image>().sprite.name).ToArray();
        Assert.Equal(Enumerable.Repeat("tick", 7).Concat(Enumerable.Repeat("lock", 7)), sprites);
    }

    [Fact]
    public void PurchasesAddCoinsAndRemoveAds()
    {
        Game.Play("MainMenu", "wait 0.1");
        Item_purchased shop = Game.Obj("Shop").GetComponent<Item_purchased>();
        // Purchases are fed straight to OnPurchaseComplete: cash1 adds 200 coins and cash2 another
        // 500, giving 700 shown and saved.
        shop.OnPurchaseComplete(new Product("cash1"));
        Assert.Equal("200", Game.Text("Coins"));
        shop.OnPurchaseComplete(new Product("cash2"));
        Assert.Equal("700", Game.Text("Coins"));
        Assert.Equal(700, PlayerPrefs.GetInt("TotalCash"));

        // Removing ads saves ads as 1 and hides the RemoveAds button, also after the menu is
        // reloaded. It also stops the interstitial and top banner on the way into GamePlay.
        shop.OnPurchaseComplete(new Product("remove_ads"));
        Game.Run("wait 0.1");
        Assert.Null(Game.Obj("RemoveAds"));
        string output = Game.Run("click Menu GamePlayJump", "wait 1.1");
        Assert.Equal(1, PlayerPrefs.GetInt("ads"));
        Assert.DoesNotContain("ad: interstitial", output);
        Assert.DoesNotContain("ad: banner TOP", output);
        Game.Run("scene MainMenu", "wait 0.1");
        Assert.Null(Game.Obj("RemoveAds"));
    }

    [Fact]
    public void ApproximatelyComparesEachAxisWithinTheAllowedDifference()
    {
        Game.Play("MainMenu");
        mainMenuSceneManagerScript menu = mainMenuSceneManagerScript.instance;
        // Each axis may differ by up to the tolerance: 0.5 on every axis passes, while 0.6 on z or
        // 1 on y fails.
        Assert.True(menu.Approximately(new Vector3(1f, 2f, 3f), new Vector3(1.5f, 1.5f, 3.5f), 0.5f));
        Assert.False(menu.Approximately(new Vector3(1f, 2f, 3f), new Vector3(1f, 2f, 3.6f), 0.5f));
        Assert.False(menu.Approximately(new Vector3(0f, 0f, 0f), new Vector3(0f, -1f, 0f), 0.5f));
    }
}
