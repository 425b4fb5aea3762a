/*
 * Builds the level "GamePlay" in code and moves it forward frame by frame. Register hands Build to
 * Player, so it must run before Player.LoadLevel("GamePlay"). Loading then runs Build, which makes
 * the scene's objects, turns the bowl, fish and screen hierarchies into prefabs held by the
 * GameController, and leaves the help screen inactive. Wait, Tap and the example's commands all
 * move time forward through Player.Frame. After every frame, Wait adds any newly seen Cup to
 * bowls, so a bowl's index is fixed by the order in which it first appeared.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The engine's part: builds the gameplay scene in code, as level "GamePlay", with every object and
/// field the scripts use (no art), and runs frames. The example and the tests both use it.
/// </summary>
public static class GamePlayScene
{
    public const float FrameTime = 1.0f / 60.0f;

    /// <summary>Every bowl the game has spawned in this level, the first at index 0.</summary>
    public static readonly List<Cup> bowls = new List<Cup>();

    public static void Register()
    {
        // Without this, Player.LoadLevel finds no builder for "GamePlay" and leaves an empty
        // scene.
        Player.Register("GamePlay", Build);
    }

    /// <summary>Runs frames of 1/60 s for that long.</summary>
    public static void Wait(float seconds)
    {
        // The frame count is seconds / FrameTime rounded to a whole number (halves to even): 0.5 s
        // gives 30 frames and 1 s gives 60, while zero, a negative time or anything under half a
        // frame gives none.
        for (int i = 0; i < (int)Math.Round(seconds / FrameTime); i++)
        {
            Player.Frame(FrameTime);
            // Scanned after every frame, so a cup spawned in it is numbered before the next frame;
            // Contains keeps a cup from being added twice, and prefabs, being out of the scene,
            // are never listed.
            foreach (GameObject go in Player.scene)
            {
                Cup cup = go.GetComponent<Cup>();
                if (cup != null && !bowls.Contains(cup))
                {
                    bowls.Add(cup);
                }
            }
        }
    }

    /// <summary>
    /// Frame clears Input at its end, so the game sees the touch-down in one frame and the touch-up
    /// in the next, both at the same point.
    /// </summary>
    public static void Tap(float x, float y)
    {
        Player.MouseDown(new Vector3(x, y, 0.0f));
        Wait(FrameTime);
        Player.MouseUp(new Vector3(x, y, 0.0f));
        Wait(FrameTime);
    }

    public static GameObject Find(string name)
    {
        // Gives the first object in scene order with exactly that name, or null; prefabs are not
        // in the scene, and clones carry "(Clone)" in their names.
        return Player.scene.Find(go => go.name == name);
    }

    /// <summary>The angle about z in degrees, from -180 to 180.</summary>
    public static float Angle(GameObject go)
    {
        Quaternion q = go.transform.rotation;
        // For a turn of θ about z alone the rotation is (0, 0, sin θ/2, cos θ/2), so 2·atan2(z, w)
        // gives θ; x and y are ignored. IEEERemainder folds the degrees into -180..180, so 270
        // becomes -90.
        return (float)Math.IEEERemainder(2.0 * Math.Atan2(q.z, q.w) * 180.0 / Math.PI, 360.0);
    }

    private static void Build()
    {
        bowls.Clear();
        // Tag MainCamera lets Camera.main find it; at z -10 its rays start in front of everything
        // built here, and Raycast keeps the hit with the smallest z.
        Make("Main Camera", 0.0f, 0.0f, -10.0f, "MainCamera").AddComponent<Camera>();
        // Behind the buttons: a touch that hits no button lands here and opens the centre gate.
        Make("Background", 0.0f, 0.0f, 5.0f).AddComponent<BoxCollider>().size = new Vector3(12.0f, 10.0f, 1.0f);

        GameObject controller = Make("GameController", 0.0f, 0.0f, 0.0f, "GameController");
        controller.AddComponent<AudioSource>();
        GameController game = controller.AddComponent<GameController>();
        // Three rows walked as a snake, 2.5 apart: waypoint 8 on the middle row, 12 on the top one.
        game.m_points = new GameObject[14];
        for (int i = 0; i < game.m_points.Length; i++)
        {
            int row = i / 5;
            // Row 1 runs right to left: i = 7 is row 1, column 4 - 2 = 2, at (0, -1.5). The top
            // row holds only waypoints 10 to 13, at x -5 to 2.5.
            int column = row == 1 ? 4 - i % 5 : i % 5;
            game.m_points[i] = Make("Waypoint" + i, -5.0f + 2.5f * column, -3.5f + 2.0f * row, 0.0f);
        }
        game.m_gate1 = Make("Gate1", -0.5f, 3.0f, 0.0f);
        game.m_gate2 = Make("Gate2", 0.5f, 3.0f, 0.0f);
        game.m_gate3 = Make("Gate3", -3.5f, 2.0f, 0.0f);
        game.m_gate4 = Make("Gate4", -2.5f, 2.0f, 0.0f);
        game.m_gate5 = Make("Gate5", 2.5f, 2.0f, 0.0f);
        game.m_gate6 = Make("Gate6", 3.5f, 2.0f, 0.0f);
        game.m_moveOutPoint = Make("MoveOutPoint", -2.5f, 2.5f, 0.0f);
        game.m_ballsLeftTM = Text("FishCount", -4.0f, 4.5f, null);
        game.m_scoreTM = Text("Score", 3.0f, 4.5f, null);
        game.m_buttonAudioClip = new AudioClip("button");
        game.m_dropFishAudioClip = new AudioClip("drop fish");
        game.m_GameOverAudioClip = new AudioClip("game over");
        game.m_RemoveBowlAudioClip = new AudioClip("remove bowl");

        GameObject bowl = Make("Bowl", 0.0f, 0.0f, 0.0f);
        bowl.AddComponent<Cup>().m_enterTrigger = Make("BowlTrigger", 0.0f, 0.0f, 0.0f, "Untagged", bowl).AddComponent<CupEnterTrigger>();
        // Prefab takes the bowl and its child trigger out of the scene, so only copies made by
        // Instantiate show up in Wait's scan.
        game.m_cupPrefab = Player.Prefab(bowl);
        game.m_ballPrefab = Player.Prefab(Fish("Fish", 0.0f));
        for (int i = 1; i <= 5; i++)
        {
            Fish("Fish" + i, -1.5f + 0.5f * i);
        }

        // Screens sit at z -2 and their buttons and texts at -3, in front of the background at 5,
        // so a tap on a button hits the button and not the background.
        GameObject gameOver = Make("GameOverScreen", 0.0f, 0.0f, -2.0f);
        GameOverScreenController gameOverController = gameOver.AddComponent<GameOverScreenController>();
        gameOverController.m_buttonAudioClip = game.m_buttonAudioClip;
        gameOverController.m_currentScore = Text("GameOverScore", 0.0f, 1.0f, gameOver);
        gameOverController.m_highScore = Text("GameOverHighScore", 0.0f, 0.0f, gameOver);
        Button("ReplayButton", -3.0f, -2.0f, gameOver);
        Button("MenuButton", -1.0f, -2.0f, gameOver);
        Button("ShareButton", 1.0f, -2.0f, gameOver);
        Button("RateButton", 3.0f, -2.0f, gameOver);
        game.m_gameOverScreenPrefab = Player.Prefab(gameOver);

        GameObject pause = Make("PauseScreen", 0.0f, 0.0f, -2.0f);
        pause.AddComponent<HelpScreenController>().m_buttonAudioClip = game.m_buttonAudioClip;
        Button("CloseButton", 0.0f, -2.0f, pause);
        game.m_pauseScreenPrefab = Player.Prefab(pause);
        game.m_ratingScreenPrefab = Player.Prefab(Make("RatingScreen", 0.0f, 0.0f, -2.0f));
        game.m_ratingScreenWithoutAdsPrefab = Player.Prefab(Make("RatingScreenWithoutAds", 0.0f, 0.0f, -2.0f));

        GameObject help = Make("HelpScreen", 0.0f, 0.0f, -2.0f);
        HelpController helpController = help.AddComponent<HelpController>();
        helpController.m_buttonAudioClip = game.m_buttonAudioClip;
        helpController.m_HighScoreTM = Text("HelpHighScore", 0.0f, 1.0f, help);
        Button("OKButton", 0.0f, -3.0f, help);
        // Kept in the scene but inactive: SetActive(false) sends OnDisable now, and the player
        // gives its behaviours no Start or Update until it is shown.
        help.SetActive(false);
        game.m_HelpScreen = help;

        Button("PauseButton", 5.0f, 4.5f, null);
        Make("FallTrigger", 0.0f, -5.5f, 0.0f).AddComponent<FallTrigger>();
        Make("Ads", 0.0f, 0.0f, 0.0f, "TGCustomAds").AddComponent<TGCustomAds>();
    }

    private static GameObject Make(string name, float x, float y, float z, string tag = "Untagged", GameObject parent = null)
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y, z);
        go.transform.parent = parent?.transform;
        return go;
    }

    private static TextMesh Text(string name, float x, float y, GameObject parent)
    {
        return Make(name, x, y, -3.0f, "Untagged", parent).AddComponent<TextMesh>();
    }

    private static void Button(string name, float x, float y, GameObject parent)
    {
        // BoxCollider keeps its default 1 by 1 size, so a tap within 0.5 of the centre in both x
        // and y hits the button.
        GameObject button = Make(name, x, y, -3.0f, "Button", parent);
        button.AddComponent<BoxCollider>();
        button.AddComponent<ButtonState>();
    }

    private static GameObject Fish(string name, float x)
    {
        GameObject fish = Make(name, x, 4.0f, 0.0f, "Ball");
        fish.AddComponent<Ball>();
        fish.AddComponent<SpriteRenderer>();
        fish.AddComponent<Rigidbody2D>();
        fish.AddComponent<Collider2D>();
        return fish;
    }
}
