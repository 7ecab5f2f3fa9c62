/*
 * Checks the tutorial scripts and the touch buffer through the Play helpers. Each test resets
 * preferences, starts the game and loads a scene or sets up the buffer, then steps frames and
 * sends gestures, checking subtitles, audio, scene changes and per-finger timing.
 */
using UnityEngine;
using Xunit;
using static Play;

public class TutorialTests
{
    [Fact]
    public void ThePlayerLessonWaitsForFiveMovesAndItsMessageThenTheCameraLessonLeadsToLevel1()
    {
        Fresh();
        Go("Tutorial");
        var lesson = Tutorial.tutorial;
        Assert.StartsWith("The teal colored crystal", lesson.subtitleText.text);
        Assert.True(lesson.playerMessage.isPlaying);
        Assert.False(AudioScript.audioScript.songSource.isPlaying);
        // Five alternating swipes fill the progress bar, but the lesson stays in its player part
        // until the player message has also finished.
        foreach (var way in new[] { "right", "left", "right", "left", "right" }) Game.Do("swipe " + way);
        Assert.Contains("progress: *****", Game.Show());
        Assert.Equal(Tutorial.TutorialPart.player, lesson.tutorialPart);
        Player.Run(2);
        Assert.StartsWith("Change the view angle", lesson.subtitleText.text);
        Game.Do("drag up 150");
        Assert.True(lesson.subtitleCanvas.enabled);
        while (lesson.cameraMessage.isPlaying) Player.Frame();
        Player.Frame();
        Assert.False(lesson.subtitleCanvas.enabled);
        // The scene is still Tutorial 1.9 seconds later and is level1 by 2.1 seconds, so the load
        // follows about two seconds after the canvas hides.
        Player.Run(1.9f);
        Assert.Equal("Tutorial", Scene);
        Player.Run(0.2f);
        Assert.Equal("level1", Scene);
    }

    [Fact]
    public void AOneMessageLessonEndsWithMusicAndOnlyThenLetsTheExitEndTheLevel()
    {
        Fresh();
        Go("level1");
        var lesson = Tutorial.tutorial;
        Assert.StartsWith("Red crystals are called Statics", lesson.subtitleText.text);
        Assert.False(AudioScript.audioScript.songSource.isPlaying);
        for (int i = 0; i < 4; i++) Game.Do("swipe right");
        Assert.Contains("Kinetic 6,2", Board);
        var exit = Find<DetectExit>();
        // The exit must not end the level while the lesson object still exists; the level ends on
        // the next frame.
        while (Tutorial.tutorial != null)
        {
            Assert.False(exit.levelEnded);
            Player.Frame();
        }
        Assert.False(lesson.subtitleCanvas.enabled);
        Assert.True(AudioScript.audioScript.songSource.isPlaying);
        Player.Frame();
        Assert.True(exit.levelEnded);
    }

    [Fact]
    public void TouchDataKeepsEachFingersTimesClearsOnlyEndedTouchesAndSkipsFingersPastItsCount()
    {
        Fresh();
        TouchData.Init(2);
        var at = new Vector2(100, 100);
        var held = new Touch { fingerId = 1, position = at, phase = TouchPhase.Stationary };
        var third = new Touch { fingerId = 2, position = at, phase = TouchPhase.Stationary };
        // Finger 0 goes Began, Moved, Ended over three frames while fingers 1 and 2 stay still;
        // Init(2) tracks only ids 0 and 1.
        foreach (var phase in new[] { TouchPhase.Began, TouchPhase.Moved, TouchPhase.Ended })
        {
            Player.Touch(new Touch { fingerId = 0, position = at, phase = phase }, held, third);
            Player.Frame();
            TouchData.Update();
        }
        var finger = TouchData.touchData[0];
        Assert.Equal(Player.Step, finger.startTime, 4);
        Assert.Equal(3 * Player.Step, finger.currentTime, 4);
        Assert.Equal(3 * Player.Step, finger.endTime, 4);
        Assert.True(finger.hasMoved);
        // Only the ended finger 0 is cleared; held finger 1 keeps its first-frame start time.
        TouchData.ResetUnusedTouches();
        Assert.Equal(0, finger.startTime);
        Assert.False(finger.hasMoved);
        Assert.Equal(Player.Step, TouchData.touchData[1].startTime, 4);
    }
}
