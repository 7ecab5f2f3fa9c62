// The scenes of the game, built in code as the engine's editor would have saved them: each begins with
// the audio object and the game-state object, then holds its canvas, board, camera or lesson.
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Register builds these once, and each scene is then handed the same object: every InGameUI
    /// gets the first, and the options scene gets the second.
    /// </summary>
    static GameObject inGameCanvas, eraseCanvas;

    // A board is a floor layer and a piece layer, top row first, one cell a character.
    // Floor: . tile, C collapse tile, T target, E exit, blank none. Pieces: K the Kinetic, S static,
    // M mimic, F frost, # wall.
    static readonly string[] levelFloor = { "..C..TE", ".......", "......." };
    /// <summary>
    /// All 45 levels use this one pair of layouts. Each string is a row, and both layers are three
    /// rows of seven cells.
    /// </summary>
    static readonly string[] levelPieces = { "SSKS...", ".MF..S.", "...MF.#" };
    static readonly string[] tutorialFloor = { "...", "...", "..." };
    static readonly string[] tutorialPieces = { "...", ".K.", "..." };
    /// <summary>
    /// The level with this number also gets the rate-us canvas with its Yes and No buttons.
    /// </summary>
    public const int RateUsLevel = 3;

    /// <summary>
    /// Each piece gets one thin trigger box per side, half a unit from its centre. Up and down lie
    /// along z, right and left along x, and each box runs long across the side it guards.
    /// </summary>
    static readonly (Bumper.Side side, Vector3 at, Vector3 size)[] bumpers =
    {
        (Bumper.Side.up, new Vector3(0, 0, 0.5f), new Vector3(0.8f, 0.1f, 0.08f)),
        (Bumper.Side.down, new Vector3(0, 0, -0.5f), new Vector3(0.8f, 0.1f, 0.08f)),
        (Bumper.Side.right, new Vector3(0.5f, 0, 0), new Vector3(0.08f, 0.1f, 0.8f)),
        (Bumper.Side.left, new Vector3(-0.5f, 0, 0), new Vector3(0.08f, 0.1f, 0.8f)),
    };

    // Scene 0 first; the names are those that src/ loads.
    public static void Register()
    {
        inGameCanvas = Player.Prefab(() =>
        {
            var c = new GameObject("In-game canvas").AddComponent<CanvasInGame>();
            ButtonOn(c, "Main menu", c.MainMenuButton);
            ButtonOn(c, "Restart", c.RestartLevel);
            return c.gameObject;
        });
        eraseCanvas = Player.Prefab(() =>
        {
            var c = new GameObject("Erase canvas").AddComponent<CanvasEraseProgress>();
            ButtonOn(c, "Yes", c.YesButton);
            ButtonOn(c, "Cancel", c.CancelButton);
            return c.gameObject;
        });
        // The splash scene has the managers and the intro only, with no canvas or board.
        Player.Register("StudioSplash", () => { Managers(); new GameObject("Intro").AddComponent<IntroScreen>(); });
        Player.Register("MainMenu", () =>
        {
            var c = Menu<CanvasMainMenu>();
            ButtonOn(c, "Play", c.PlayButton);
            ButtonOn(c, "Level select", c.LevelSelectButton);
            ButtonOn(c, "Options", c.OptionsButton);
        });
        // The three pages share one builder and differ only in their levels and page links.
        Player.Register("LevelSelect", () => LevelSelect(1));
        Player.Register("LevelSelect2", () => LevelSelect(2));
        Player.Register("LevelSelect3", () => LevelSelect(3));
        Player.Register("Options", Options);
        Player.Register("About", () =>
        {
            var c = Menu<CanvasAbout>();
            ButtonOn(c, "Website", c.Website);
            ButtonOn(c, "Back", c.Exit);
        });
        Player.Register("Tutorial", () =>
        {
            Managers();
            Board(tutorialFloor, tutorialPieces);
            Lesson(Tutorial.TutorialPart.player);
        });
        // Copying n into level gives each lambda its own number; capturing n itself would leave
        // every scene with the loop's final value, 46.
        for (int n = 1; n <= 45; n++)
        {
            int level = n;
            Player.Register("level" + level, () => Level(level));
        }
        Player.Register("Ending", () =>
        {
            Managers();
            var b = new GameObject("Ending").AddComponent<BlinkingText>();
            // The caption starts inactive, so Show prints no text for it until something activates
            // it.
            b.blinkingObject = Child(b.gameObject, "Caption", false);
            b.blinkingObject.AddComponent<Text>().text = "Thanks for playing! Tap to return.";
            b.waitSecondsBeforeBlinking = 2;
        });
    }

    // AudioScript wakes before GameState, which applies the saved volumes to its sources.
    static void Managers()
    {
        // The last argument of each Source call is the clip length in seconds: 120 for music, half
        // a second for a slide.
        var audio = new GameObject("Audio").AddComponent<AudioScript>();
        audio.songSource = Source(audio, "music", 120);
        audio.slideSource = Source(audio, "slide", 0.5f);
        audio.levelCompleteSource = Source(audio, "level complete", 2);
        audio.fallingSource = Source(audio, "falling", 1);
        var state = new GameObject("Game state");
        state.AddComponent<GameState>();
        state.AddComponent<GameObjectsManager>();
        state.AddComponent<InGameUI>().inGameCanvas = inGameCanvas;
    }

    /// <summary>
    /// Show prints the clip's name under sounds, and the clip's length is how long the source
    /// counts as playing after Play.
    /// </summary>
    static AudioSource Source(Component on, string clip, float seconds)
    {
        var s = on.gameObject.AddComponent<AudioSource>();
        s.clip = new AudioClip { name = clip, length = seconds };
        return s;
    }

    /// <summary>
    /// A null parent leaves the object at the root. The active flag is set after parenting, so an
    /// object can be created hidden.
    /// </summary>
    static GameObject Child(GameObject parent, string name, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.parent = parent?.transform;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// The button's object is named after its caption and gets a "Caption" child holding the Text,
    /// which Game reads to list and press buttons.
    /// </summary>
    static Button ButtonOn(Component canvas, string caption, UnityAction onClick)
    {
        var b = Child(canvas.gameObject, caption).AddComponent<Button>();
        Child(b.gameObject, "Caption").AddComponent<Text>().text = caption;
        b.onClick.AddListener(onClick);
        return b;
    }

    /// <summary>
    /// Every menu scene gets the managers, a background chooser with three hidden options, a
    /// ConstantRotation at speed 45 and a Hover object. The canvas of type T is made last and
    /// returned so the caller can add buttons to it.
    /// </summary>
    static T Menu<T>() where T : MonoBehaviour, new()
    {
        Managers();
        var chooser = new GameObject("Background").AddComponent<ChooseBackground>();
        var cubes = Child(chooser.gameObject, "Cubes", false);
        var palette = cubes.AddComponent<ColorPalette>();
        // There are four colours, handed to the cubes in the order top left, top right, bottom
        // left, bottom right.
        palette.colors = new[] { new Color(0, 0.6f, 0.6f), new Color(0.8f, 0.1f, 0.1f), new Color(0.9f, 0.8f, 0.1f), new Color(0.6f, 0.8f, 1) };
        var cluster = cubes.AddComponent<BackgroundCluster>();
        GameObject Cube(string name, float x, float y, Color color)
        {
            var g = Child(cubes, name);
            // Cube positions are local to Cubes, on a two-by-two grid one unit apart with y
            // pointing up.
            g.transform.localPosition = new Vector3(x, y, 0);
            g.AddComponent<Renderer>().material.color = color;
            return g;
        }
        cluster.topLeft = Cube("Top left", 0, 1, palette.colors[0]);
        cluster.topRight = Cube("Top right", 1, 1, palette.colors[1]);
        cluster.bottomLeft = Cube("Bottom left", 0, 0, palette.colors[2]);
        cluster.bottomRight = Cube("Bottom right", 1, 0, palette.colors[3]);
        Child(chooser.gameObject, "Starfield", false);
        Child(chooser.gameObject, "Haze", false);
        new GameObject("Crystal").AddComponent<ConstantRotation>().rotateSpeed = 45;
        new GameObject("Title").AddComponent<Hover>();
        return new GameObject("Canvas").AddComponent<T>();
    }

    static void LevelSelect(int page)
    {
        var c = Menu<CanvasLevelSelect>();
        if (page == 1) ButtonOn(c, "Tutorial", c.TutorialButton);
        // Each page holds fifteen levels: page 2 runs from 2 × 15 − 14 = 16 to 30.
        for (int n = page * 15 - 14; n <= page * 15; n++)
        {
            // The handler is looked up by name, so CanvasLevelSelect needs methods Level1Button
            // through Level45Button. A missing one makes CreateDelegate throw while the scene is
            // built.
            var handler = (UnityAction)System.Delegate.CreateDelegate(typeof(UnityAction), c, "Level" + n + "Button");
            ButtonOn(c, n.ToString(), handler).gameObject.AddComponent<ButtonAvailability>().buttonLevel = n;
        }
        // Each page links to the other two pages but not to itself; only page 1 gets the tutorial
        // button.
        if (page != 1) ButtonOn(c, "Page 1", c.LevelSelect);
        if (page != 2) ButtonOn(c, "Page 2", c.LevelSelect2);
        if (page != 3) ButtonOn(c, "Page 3", c.LevelSelect3);
        ButtonOn(c, "Main menu", c.MainMenuButton);
    }

    static void Options()
    {
        var c = Menu<CanvasOptions>();
        c.eraseCanvas = eraseCanvas;
        ButtonOn(c, "Main menu", c.MainMenuButton);
        ButtonOn(c, "Erase progress", c.EraseProgress);
        ButtonOn(c, "Rate", c.Rate);
        ButtonOn(c, "About", c.About);
        // The two sliders and the switch get names so that Game's set command can find them,
        // ignoring case.
        var o = c.gameObject.AddComponent<Options>();
        o.soundFXSlider = Child(c.gameObject, "Sound effects").AddComponent<UnityEngine.UI.Slider>();
        // Each control's change event calls the matching Options method, so a value set through
        // Game reaches that handler.
        o.soundFXSlider.onValueChanged.AddListener(o.SoundFXSlider);
        o.musicSlider = Child(c.gameObject, "Music").AddComponent<UnityEngine.UI.Slider>();
        o.musicSlider.onValueChanged.AddListener(o.MusicSlider);
        o.backgroundToggle = Child(c.gameObject, "Backgrounds").AddComponent<Toggle>();
        o.backgroundToggle.onValueChanged.AddListener(o.BackgroundsCheckBox);
    }

    // Level 1, 11 and 33 teach statics, mimics and frosts (GameState's comments).
    static void Level(int n)
    {
        Managers();
        Board(levelFloor, levelPieces);
        // The lesson is added on top of the normal board, so levels 1, 11 and 33 play the same
        // layout with a tutorial.
        if (n == 1) Lesson(Tutorial.TutorialPart.statics);
        if (n == 11) Lesson(Tutorial.TutorialPart.mimics);
        if (n == 33) Lesson(Tutorial.TutorialPart.frosts);
        if (n == RateUsLevel)
        {
            var r = new GameObject("Rate us").AddComponent<CanvasRateUs>();
            ButtonOn(r, "Yes", r.Yes);
            ButtonOn(r, "No", r.No);
        }
    }

    // Cells are one unit apart on x and z, at y -0.25, where pieces and walls stand. Tile tops lie just
    // under y -0.4: Slider's ray down finds one from a piece and from a sunk static (y -0.4) alike.
    static void Board(string[] floor, string[] pieces)
    {
        // Rows and widths come from the floor layer, so each pieces row must be at least as long
        // as the floor row at the same index.
        int rows = floor.Length;
        for (int r = 0; r < rows; r++)
            for (int x = 0; x < floor[r].Length; x++)
            {
                // Row 0 lands at the largest z: with three rows, r = 0 gives z = 2 and r = 2 gives
                // z = 0.
                var cell = new Vector3(x, -0.25f, rows - 1 - r);
                // A blank floor cell gets no tile, but a piece or wall is still placed above it.
                if (floor[r][x] != ' ') Tile(cell, floor[r][x]);
                // A wall is a full unit cube centred on the cell.
                if (pieces[r][x] == '#') Solid("Wall", cell, Vector3.one);
                else if (pieces[r][x] != '.') Piece(cell, pieces[r][x]);
            }
        var centre = new GameObject("Board centre").transform;
        // The centre of the seven-by-three board is (3, 0, 1), midway along both axes.
        centre.position = new Vector3((floor[0].Length - 1) / 2f, 0, (rows - 1) / 2f);
        var rig = new GameObject("Camera rig");
        var camera = Child(rig, "Camera");
        // The camera sits 6 up and 5 toward -z from the centre, at (3, 6, -4) for the level board,
        // and it both focuses on and turns around that centre.
        camera.transform.position = centre.position + new Vector3(0, 6, -5);
        camera.AddComponent<Camera>();
        var mover = camera.AddComponent<CameraMovement>();
        mover.focusPoint = mover.rotatePoint = centre;
        rig.AddComponent<CameraParent>();
    }

    static GameObject Solid(string name, Vector3 at, Vector3 size, bool trigger = false, GameObject parent = null)
    {
        var g = Child(parent, name);
        g.transform.position = at;
        var box = g.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return g;
    }

    static void Tile(Vector3 cell, char kind)
    {
        // The tile's centre is 0.22 below the cell at y -0.47, and its 0.1 height puts its top at
        // -0.42, just under the -0.4 named above.
        var g = Solid(kind == 'T' ? "Target" : kind == 'E' ? "Exit" : kind == 'C' ? "Collapse tile" : "Floor", cell + Vector3.down * 0.22f, new Vector3(1, 0.1f, 1));
        if (kind == 'T') g.AddComponent<DetectBox>();
        if (kind == 'C') g.AddComponent<Collapse>();
        if (kind == 'E')
        {
            g.AddComponent<DetectExit>();
            Child(g, "Particles").AddComponent<ParticleSystem>();
        }
    }

    static void Piece(Vector3 cell, char kind)
    {
        // Pieces are flat 0.9 by 0.9 boxes, leaving a gap between neighbours.
        var g = Solid("Crystal", cell, new Vector3(0.9f, 0.1f, 0.9f));
        // Letters other than K, S and M (in these layouts, F) get the "IceBox" tag.
        g.tag = kind == 'K' ? "Player" : kind == 'S' ? "Box" : kind == 'M' ? "Mimic" : "IceBox";
        // Each bumper is made as a child and then placed at the cell plus its offset in world
        // space, because Solid sets the position after parenting.
        foreach (var b in bumpers) Solid("Bumper", cell + b.at, b.size, true, g).AddComponent<Bumper>().side = b.side;
        var slider = g.AddComponent<Slider>();
        if (kind == 'K')
        {
            // Only the Kinetic gets PlayerMovement and a Rigidbody; statics and mimics get their
            // own components, and frosts get only the shared Slider.
            g.AddComponent<PlayerMovement>().slider = slider;
            g.AddComponent<Rigidbody>();
        }
        if (kind == 'S') g.AddComponent<Box>();
        if (kind == 'M') g.AddComponent<Mimic>().slider = slider;
    }

    static void Lesson(Tutorial.TutorialPart part)
    {
        var t = new GameObject("Tutorial").AddComponent<Tutorial>();
        t.tutorialPart = part;
        var subtitles = Child(t.gameObject, "Subtitles");
        t.subtitleCanvas = subtitles.AddComponent<Canvas>();
        t.subtitleText = Child(subtitles, "Text").AddComponent<Text>();
        t.holderImage = Child(subtitles, "Progress").AddComponent<Image>();
        t.activeColor = new Color(0, 0.6f, 0.6f);
        t.inactiveColor = new Color(0.3f, 0.3f, 0.3f);
        // There are five dots, and all start in the inactive colour.
        t.progressDots = Enumerable.Range(1, 5).Select(i => Child(t.holderImage.gameObject, "Dot " + i).AddComponent<Image>()).ToArray();
        foreach (var dot in t.progressDots) dot.color = t.inactiveColor;
        // All seven messages share a four-second clip with the same name, so Show prints them as
        // one.
        t.playerMessage = Source(t, "message", 4);
        t.cameraMessage = Source(t, "message", 4);
        t.staticsMessage = Source(t, "message", 4);
        t.mimicsMessage = Source(t, "message", 4);
        t.frostsMessage = Source(t, "message", 4);
        t.darkMessage = Source(t, "message", 4);
        t.collapseMessage = Source(t, "message", 4);
    }
}
