/*
 * Plays the level scenes through the Play helpers and reads the board text, which lists each piece
 * as a name and a column,row, to check how pieces push, slide, fall and sink, when a level
 * restarts or leads on, and how the camera, canvases and sounds respond. Every test starts with
 * Fresh and loads a scene with Go, gives input with Game.Do or StartSwipe, and advances time with
 * Player.Frame or Player.Run, which runs seconds times 60 frames, rounded.
 */
using UnityEngine;
using Xunit;
using static Play;

public class LevelTests
{
    /// <summary>
    /// The nine pieces of level2 at its start; every test that expects the level back where it
    /// began compares the board against this.
    /// </summary>
    const string StartBoard = "board: static 0,2, static 1,2, Kinetic 2,2, static 3,2, mimic 1,1, frost 2,1, static 5,1, mimic 3,0, frost 4,0";

    [Fact]
    public void ASwipePushesAStaticTheMimicsRepeatItAndFrostsSlideUntilStopped()
    {
        Fresh();
        Go("level2");
        Assert.Equal(StartBoard, Board);
        Game.Do("swipe right");
        // The frost in the middle row stops short of a static's bumper, the one below short of the wall.
        Assert.Equal("board: static 0,2, static 1,2, Kinetic 3,2, static 4,2, mimic 2,1, frost 4,1, static 5,1, mimic 4,0, frost 5,0", Board);
        // One swipe counts as a single move, however many pieces it moved.
        Assert.Equal(1, Find<PlayerMovement>().numMoves);
    }

    [Fact]
    public void NothingMovesWhenAStaticMeetsAStaticOrAFrostHasNothingAhead()
    {
        Fresh();
        Go("level2");
        Game.Do("swipe left");
        Assert.Equal(StartBoard, Board);
        Game.Do("swipe down");
        Assert.Equal(StartBoard, Board);
    }

    [Fact]
    public void ShortDiagonalAndLeftHalfTouchesAreNoSwipes()
    {
        Fresh();
        Go("level2");
        // A touch of 3 by 4 pixels is too short and one of 40 by 40 is diagonal; the drag of 60
        // is, by the test's name, in the left half, so none of them moves a piece or counts as a
        // move.
        StartSwipe(new Vector2(3, 4));
        StartSwipe(new Vector2(40, 40));
        Game.Do("drag up 60");
        Assert.Equal(StartBoard, Board);
        Assert.Equal(0, Find<PlayerMovement>().numMoves);
    }

    [Fact]
    public void OffTheEdgeEveryPieceFallsAndTheKineticsFallRestartsTheLevelAfterTwoSeconds()
    {
        Fresh();
        Go("level2");
        Game.Do("swipe up");
        Assert.True(AudioScript.audioScript.fallingSource.isPlaying);
        Assert.Contains("static 1,3 falling", Board);
        // 84 frames after the swipe the Kinetic is falling and the level has not yet restarted.
        Player.Run(1.4f);
        Assert.Contains("Kinetic 2,3 falling", Board);
        // 30 more frames, 1.9 s in all, and the board is back at StartBoard.
        Player.Run(0.5f);
        Assert.Equal(StartBoard, Board);
        // The mimic below walks off the board: it falls and is gone, and the level goes on.
        Game.Do("swipe right");
        Game.Do("swipe down");
        Player.Run(2);
        // After 120 frames the board lists eight pieces instead of nine: the mimic from 4,0 is
        // gone.
        Assert.Equal("board: static 0,2, static 1,2, Kinetic 3,1, static 4,2, mimic 2,0, frost 4,1, static 5,1, frost 5,0", Board);
    }

    [Fact]
    public void TheCollapseTileFallsOnlyOnceTheKineticHasLeftIt()
    {
        Fresh();
        Go("level2");
        var tile = Find<Collapse>();
        float y = tile.transform.position.y;
        Player.Run(1);
        Assert.Equal(y, tile.transform.position.y);
        Game.Do("swipe right");
        // == rather than Assert.Null, because Unity's overloaded equality makes a destroyed object
        // equal null.
        Assert.True(tile == null);
    }

    [Fact]
    public void CoveringTheTargetSinksTheStaticsAndLightsTheExitWhichOpensTheNextLevel()
    {
        // Starting from Fresh(2), finishing level2 is expected to raise levelsUnlocked to 3, both
        // in GameState and in the saved preferences.
        Fresh(2);
        Go("level2");
        Game.Do("swipe right");
        Game.Do("swipe right");
        Assert.Contains("static 5,2 sunk", Board);
        Assert.True(Find<DetectExit>().GetComponentInChildren<ParticleSystem>().isPlaying);
        Game.Do("swipe right");
        Game.Do("swipe right");
        Assert.True(AudioScript.audioScript.levelCompleteSource.isPlaying);
        // At 84 frames the scene is still level2; by 114 frames, 1.9 s, level3 has loaded.
        Player.Run(1.4f);
        Assert.Equal("level2", Scene);
        Player.Run(0.5f);
        Assert.Equal("level3", Scene);
        Assert.Equal(3, GameState.levelsUnlocked);
        Assert.Equal(3, PlayerPrefs.GetInt("levelsUnlocked"));
    }

    [Fact]
    public void NoTargetCountsWhileAPieceSlides()
    {
        Fresh();
        Go("level2");
        Game.Do("swipe right");
        var target = Find<DetectBox>();
        StartSwipe(new Vector2(60, 0));
        // The target is checked before each frame, so it never reports a box while the slide is
        // under way.
        while (Find<PlayerMovement>().slider.moving)
        {
            Assert.False(target.boxDetected);
            Player.Frame();
        }
        // It reports the box one frame after the slide has ended.
        Player.Frame();
        Assert.True(target.boxDetected);
    }

    [Fact]
    public void ReplayingKeepsProgressAndLevel45LeadsToTheEnding()
    {
        Fresh(10);
        Go("level2");
        FinishLevel();
        Assert.Equal("level3", Scene);
        // Finishing a lower level leaves a higher count as it was: 10 stays 10.
        Assert.Equal(10, GameState.levelsUnlocked);
        Game.Do("press No");
        Assert.False(GameState.paused);
        Go("level45");
        FinishLevel();
        Assert.Equal("Ending", Scene);
        // Finishing level45 sets the count to 46, one past the last level.
        Assert.Equal(46, GameState.levelsUnlocked);
    }

    [Fact]
    public void ADragOnTheLeftTurnsTheViewAboutTheBoardAndTheRigHandsOnItsCamera()
    {
        Fresh();
        Go("level2");
        var view = Find<CameraMovement>();
        Vector3 before = view.transform.position, centre = view.rotatePoint.position;
        Game.Do("drag down 60");
        // A drag of 60 down gives 87.5 degrees, compared to two decimal places.
        Assert.Equal(87.5f, view.totalRotationAmount, 2);
        Assert.NotEqual(before, view.transform.position);
        // The distance to rotatePoint is kept to three decimal places, so the view turns about
        // that point.
        Assert.Equal((before - centre).magnitude, (view.transform.position - centre).magnitude, 3);
        var rig = Find<CameraParent>();
        var camera = view.GetComponent<Camera>();
        camera.enabled = false;
        Object.Destroy(rig.gameObject);
        // Destroy takes effect at the end of a frame, so a frame has to run before the checks.
        Player.Frame();
        Assert.True(rig == null);
        Assert.False(camera == null);
        Assert.Null(camera.transform.parent);
        // The camera outlives its rig, left without a parent and enabled again, although it was
        // disabled just before.
        Assert.True(camera.enabled);
    }

    [Fact]
    public void LevelsGetTheInGameCanvasWhoseRestartAndMainMenuWorkAndMenusDoNot()
    {
        Fresh();
        Game.Do("wait 1");
        Assert.Null(Find<CanvasInGame>());
        Go("level2");
        Assert.NotNull(Find<CanvasInGame>());
        Game.Do("swipe right");
        Game.Do("press Restart");
        Assert.Equal(StartBoard, Board);
        Game.Do("press Main menu");
        Assert.Equal("MainMenu", Scene);
        Assert.Null(Find<CanvasInGame>());
    }

    [Fact]
    public void RateUsPausesAndHidesTheCanvasUntilAnsweredAndThenNeverShowsAgain()
    {
        Fresh();
        // On the rate-us level the game starts paused, with no in-game canvas, and a swipe moves
        // nothing.
        Go("level" + Scenes.RateUsLevel);
        Assert.True(GameState.paused);
        Assert.Null(Find<CanvasInGame>());
        Game.Do("swipe right");
        Assert.Equal(StartBoard, Board);
        Assert.Contains("opened: https://play.google.com/store/apps/details?id=", Game.Do("press Yes"));
        Assert.False(GameState.paused);
        Assert.NotNull(Find<CanvasInGame>());
        Game.Do("press Restart");
        // After Restart the level comes back without the rate-us canvas and is not paused.
        Assert.Null(Find<CanvasRateUs>());
        Assert.False(GameState.paused);
    }

    [Fact]
    public void MusicStartsOnALevelLoadAndTheSlideSoundPlaysOnlyWhileAPieceSlides()
    {
        Fresh();
        Go("level2");
        Assert.True(AudioScript.audioScript.songSource.isPlaying);
        StartSwipe(new Vector2(60, 0));
        // 0.05 s rounds to 3 frames, which is enough for the slide sound to start; after another
        // second the slide is over and the sound has stopped.
        Player.Run(0.05f);
        Assert.True(AudioScript.audioScript.slideSource.isPlaying);
        Game.Do("wait 1");
        Assert.False(AudioScript.audioScript.slideSource.isPlaying);
    }
}
