/*
 * Runs the Loading and Demo scenes on simulated time. One test checks the loading bar and the
 * switch to the menu; the other follows the tutorial's timed messages and controls until it loads
 * scene 0.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LoadingAndTutorialTests
{
    [Fact]
    public void LoadingBarFillsThenTheMenuLoadsWithTimeRunning()
    {
        Game.Play("Loading");
        // Time is slowed to 0.1 after the scene starts; the loaded menu must have it back at 1.
        Time.timeScale = 0.1f;
        Game.Run("wait 4");
        Assert.Equal(48f, Game.Obj("Loading").GetComponent<Slider>().value, 1);
        Game.Run("wait 4");
        Assert.Equal(0, Engine.ActiveScene);
        Game.Run("wait 0.5");
        Assert.Equal(1, Engine.ActiveScene);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TutorialShowsMessagesAndControlsOneByOneThenLoadsSceneZero()
    {
        // The waits add up: the checks fall at 1.3, 3.8, 9.8, 21.8 and 25.8 seconds, scene 3 is
        // active at 68.8 and scene 0 at 69.8.
        Game.Play("Demo", "wait 1.3");
        Assert.Equal("Learning is the eye of the mind", Game.Text("Text"));
        Assert.Equal(1, Game.Check("Dialog"));
        Assert.False(Game.Obj("Player").GetComponent<vp_FPInput>().enabled);

        Game.Run("wait 2.5");
        Assert.Equal(2, Game.Check("Dialog"));
        Game.Run("wait 6");
        Assert.True(Game.Obj("Player").GetComponent<vp_FPInput>().enabled);
        Assert.Null(Game.Obj("TouchPanel"));

        Game.Run("wait 12");
        Assert.Equal("Use joystick to move in game", Game.Text("Text"));
        Assert.NotNull(Game.Obj("TouchPanel"));
        Assert.NotNull(Game.Obj("Joystick"));
        Assert.NotNull(Game.Obj("ArrowJoystick"));
        Assert.Null(Game.Obj("ShootButton"));

        Game.Run("wait 4");
        Assert.NotNull(Game.Obj("Joystick"));
        Assert.Null(Game.Obj("ArrowJoystick"));

        Game.Run("wait 43");
        Assert.Equal(3, Engine.ActiveScene);
        Assert.NotNull(Game.Obj("ReloadButton"));
        Game.Run("wait 1");
        Assert.Equal(0, Engine.ActiveScene);
    }
}
