/*
 * Drives the menu scenes the same way: the splash, the main menu, the level select pages, options
 * with its erase question, about and the ending. The tests check which scene each press or tap
 * loads and which level buttons are locked. They also check that volumes, the background choice
 * and progress persist through PlayerPrefs, both on returning to a menu and across Player.Quit and
 * a new Game.Start.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void SplashOpensTheMainMenuAfterHalfASecondWithTheSameManagersAndSavedVolumes()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetFloat("soundFXVolume", 0.3f);
        PlayerPrefs.SetFloat("MusicVolume", 0.6f);
        // Writes the preferences to Player.PrefsFile before Game.Start; that is the file
        // PlayerPrefs.Load reads.
        PlayerPrefs.Save();
        Game.Start();
        var state = Find<GameState>();
        var audio = Find<AudioScript>();
        // After 24 frames the splash is still showing; after 12 more, 0.6 s in all, the main menu
        // has loaded.
        Player.Run(0.4f);
        Assert.Equal("StudioSplash", Scene);
        Player.Run(0.2f);
        Assert.Equal("MainMenu", Scene);
        // The managers found before the load are the only ones after it, so the same instances
        // outlive the scene change.
        Assert.Same(state, Assert.Single(UnityEngine.Object.FindObjectsOfType<GameState>()));
        Assert.Same(audio, Assert.Single(UnityEngine.Object.FindObjectsOfType<AudioScript>()));
        // The sound-effects volume goes to both the falling and the slide sources, and the music
        // volume to the song source.
        Assert.Equal(0.3f, audio.fallingSource.volume);
        Assert.Equal(0.3f, audio.slideSource.volume);
        Assert.Equal(0.6f, audio.songSource.volume);
    }

    [Theory]
    [InlineData(1, "Tutorial")]
    [InlineData(7, "level7")]
    [InlineData(46, "level45")]
    public void PlayContinuesAtTheFurthestOpenLevel(int open, string scene)
    {
        // Open counts run from 1, which gives the Tutorial, to 46, which gives level45, the last
        // level.
        Fresh(open);
        Game.Do("wait 1");
        Game.Do("press Play");
        Assert.Equal(scene, Scene);
    }

    [Fact]
    public void LevelSelectTurnsOffLockedLevelsAndLoadsOpenOnesAndItsPages()
    {
        Fresh(3);
        Go("LevelSelect");
        // With 3 levels open, button 4 is not interactable, its label is black and pressing it
        // leaves the scene unchanged.
        Assert.False(Button("4").interactable);
        Assert.Equal(Color.black, Button("4").GetComponentInChildren<Text>().color);
        Game.Do("press 4");
        Assert.Equal("LevelSelect", Scene);
        Game.Do("press 3");
        Assert.Equal("level3", Scene);
        Go("LevelSelect");
        Game.Do("press Page 3");
        Assert.Equal("LevelSelect3", Scene);
        // On page 3 the first button, 31, is locked as well.
        Assert.False(Button("31").interactable);
        Game.Do("press Page 2");
        Assert.Equal("LevelSelect2", Scene);
        Game.Do("press Main menu");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void OptionsKeepVolumesAndBackgroundsOnReturnAndAfterARestart()
    {
        Fresh();
        Go("Options");
        Game.Do("set Sound effects 0.4");
        Game.Do("set Music 0");
        Game.Do("set Backgrounds off");
        Assert.Equal(0.4f, AudioScript.audioScript.slideSource.volume);
        Assert.Equal(0f, AudioScript.audioScript.songSource.volume);
        Game.Do("press Main menu");
        // The first pass checks the settings after going back to the menu; the second checks them
        // after Player.Quit has saved the preferences and Game.Start has begun a new run.
        for (int run = 0; run < 2; run++)
        {
            Assert.Contains("background: none", Game.Show());
            Game.Do("press Options");
            // Volumes are shown with two decimal places.
            Assert.Contains("settings: Sound effects 0.40, Music 0.00, Backgrounds off", Game.Show());
            Assert.Equal(0f, AudioScript.audioScript.songSource.volume);
            Player.Quit();
            Game.Start();
            Game.Do("wait 1");
        }
    }

    [Fact]
    public void EraseProgressAsksFirstAndOnlyYesStartsOverAtTheTutorial()
    {
        Fresh(5);
        Go("Options");
        Game.Do("press Erase progress");
        // While the erase question is showing, the Options Rate button is not found.
        Assert.Null(Button("Rate"));
        Game.Do("press Cancel");
        Assert.Equal("Options", Scene);
        Assert.Equal(5, GameState.levelsUnlocked);
        Game.Do("press Erase progress");
        Game.Do("press Yes");
        Assert.Equal("Options", Scene);
        Game.Do("press Main menu");
        Game.Do("press Play");
        // After Yes, Play opens the Tutorial, as it does when only one level is open.
        Assert.Equal("Tutorial", Scene);
    }

    [Fact]
    public void RateAndWebsiteOpenTheirAddressesAndBackReturnsToOptions()
    {
        Fresh();
        Go("Options");
        Assert.Contains("opened: https://play.google.com/store/apps/details?id=", Game.Do("press Rate"));
        Game.Do("press About");
        Assert.Equal("About", Scene);
        Assert.Contains("opened: http://www.", Game.Do("press Website"));
        Game.Do("press Back");
        Assert.Equal("Options", Scene);
    }

    [Fact]
    public void TheEndingBlinksOnlyAfterItsDelayAndATapReturnsToTheMenu()
    {
        Fresh(46);
        Go("Ending");
        var caption = Find<BlinkingText>().blinkingObject;
        bool on = false, off = false;
        // Frame runs in the loop's increment, so the caption is checked before each of 90 frames
        // (1.5 s); it stays hidden the whole time, and a tap then is ignored.
        for (int i = 0; i < 90; i++, Player.Frame()) on |= caption.activeSelf;
        Assert.False(on);
        Game.Do("tap");
        Assert.Equal("Ending", Scene);
        Player.Run(0.5f);
        // After 30 more frames, 2 s in all, the next 90 frames show the caption both on and off,
        // and a tap now returns to the main menu.
        for (int i = 0; i < 90; i++, Player.Frame()) { on |= caption.activeSelf; off |= !caption.activeSelf; }
        Assert.True(on && off);
        Game.Do("tap");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void OneBackgroundShowsAndTheCubesGoRoundFadingWhileOthersTurnAndFloat()
    {
        Fresh();
        Game.Do("wait 1");
        var chooser = Find<ChooseBackground>().transform;
        var children = Enumerable.Range(0, chooser.childCount).Select(chooser.GetChild).ToArray();
        Assert.Single(children, c => c.gameObject.activeSelf);
        // Whichever child was chosen, the first is switched on so its cluster can be watched.
        children[0].gameObject.SetActive(true);
        var cluster = children[0].GetComponent<BackgroundCluster>();
        var cubes = new[] { cluster.topLeft, cluster.topRight, cluster.bottomLeft, cluster.bottomRight };
        var starts = cubes.Select(c => c.transform.localPosition).ToArray();
        var turning = Find<ConstantRotation>().transform;
        var floating = Find<Hover>().transform;
        float angle = turning.rotation.eulerAngles.z, height = floating.position.y;
        bool moved = false, back = false, faded = false;
        // Runs up to 300 frames, 5 s, until the four cubes have left their start positions and all
        // stand there again.
        for (int i = 0; i < 300 && !back; i++)
        {
            Player.Frame();
            bool atStart = cubes.Select(c => c.transform.localPosition).SequenceEqual(starts);
            moved |= !atStart;
            back = moved && atStart;
            // A frame counts as faded only when all four cubes are black in the same frame.
            faded |= cubes.All(c => c.GetComponent<Renderer>().material.color.Equals(Color.black));
        }
        Assert.True(back && faded);
        // Over the same frames the turning object's angle and the floating object's height must
        // have changed.
        Assert.NotEqual(angle, turning.rotation.eulerAngles.z);
        Assert.NotEqual(height, floating.position.y);
    }
}
