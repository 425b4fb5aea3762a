/*
 * Plays rounds of the gameplay scene and checks what each round shows, plays, logs and saves.
 * Every test starts with NewRound, which writes the ShowHelp and SoundEnabled settings, clears the
 * shared Player.log and loads the GamePlay level, so log assertions see only the current round.
 * Fish reach bowls or the fall trigger through trigger messages sent by Player.Contact, not
 * through physics, and time moves only through GamePlayScene.Wait, so each timing assertion is in
 * scene time. Settings outlive a round, which is why tests that depend on HighScore set it before
 * the round starts.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

// The settings and the scene are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays rounds in the example's gameplay scene through the stand-in's player loop: each part of the
/// game, followed by the rules and error paths it rests on.
/// </summary>
public class GameTests
{
    /// <summary>
    /// One frame of scene time; waiting this long after a load, a key or a contact lets its effects
    /// show before the asserts.
    /// </summary>
    private const float Frame = GamePlayScene.FrameTime;

    /// <summary>
    /// Runs once, before any test's NewRound loads the GamePlay level.
    /// </summary>
    static GameTests()
    {
        GamePlayScene.Register();
    }

    /// <summary>
    /// ShowHelp 0 keeps the help screen hidden; the help test shows that only the value 1 opens it.
    /// </summary>
    private static void NewRound(int showHelp = 0, bool sound = true)
    {
        PlayerPrefs.SetInt("ShowHelp", showHelp);
        PlayerPrefs.SetBool("SoundEnabled", sound);
        // Cleared before loading, so counts such as the single game-over sound include nothing
        // from earlier tests.
        Player.log.Clear();
        Player.LoadLevel("GamePlay");
        // One frame after loading, so the labels and the first bowl are in place before a test
        // reads them.
        GamePlayScene.Wait(Frame);
    }

    private static GameObject Find(string name) => GamePlayScene.Find(name);

    private static string Text(string name) => Find(name).GetComponent<TextMesh>().text;

    /// <summary>
    /// Signed degrees, so an opened gate pair reads about -90 on one side and 90 on the other.
    /// </summary>
    private static float Angle(string name) => GamePlayScene.Angle(Find(name));

    /// <summary>
    /// Position of the first bowl in the list; the pause tests compare it across a wait to tell
    /// frozen from running.
    /// </summary>
    private static Vector3 FirstBowl() => GamePlayScene.bowls[0].transform.position;

    /// <summary>
    /// Delivers the named trigger message from the trigger object to the fish directly.
    /// </summary>
    private static void Contact(GameObject trigger, string message, string fish)
    {
        Player.Contact(trigger, message, Find(fish));
    }

    private static void EnterFirstBowl(string fish)
    {
        Contact(GamePlayScene.bowls[0].m_enterTrigger.gameObject, "OnTriggerEnter2D", fish);
    }

    /// <summary>
    /// For example, Lose(2, 3) sends Fish2 and Fish3 into FallTrigger, then waits a single frame
    /// for both.
    /// </summary>
    private static void Lose(params int[] fish)
    {
        foreach (int i in fish)
        {
            Contact(Find("FallTrigger"), "OnTriggerEnter2D", "Fish" + i);
        }
        GamePlayScene.Wait(Frame);
    }

    /// <summary>
    /// A plain round in which all five fish are lost, leaving the game-over screen up.
    /// </summary>
    private static void GameOver()
    {
        NewRound();
        Lose(1, 2, 3, 4, 5);
    }

    [Fact]
    public void RoundStartsWithFishCountScoreOneBowlAndMusic()
    {
        NewRound();
        Assert.Equal("Fishes : 5", Text("FishCount"));
        Assert.Equal("Score: 0", Text("Score"));
        Assert.Single(GamePlayScene.bowls);
        Assert.Equal(1, GamePlayScene.bowls[0].m_pointIndex);
        // The bowl starts on Waypoint0, within 0.1 units, while m_pointIndex already names
        // waypoint 1.
        Assert.True(Vector3.Distance(FirstBowl(), Find("Waypoint0").transform.position) < 0.1f);
        Assert.Contains("Music started (GameController)", Player.log);
    }

    [Fact]
    public void WithSoundOffNoMusicOrClipIsPlayed()
    {
        NewRound(sound: false);
        // The second tap is on the pause button, so neither gameplay nor the pause path may log a
        // sound.
        GamePlayScene.Tap(0.0f, 0.0f);
        GamePlayScene.Tap(5.0f, 4.5f);
        Assert.DoesNotContain(Player.log, line => line.StartsWith("Sound:") || line.StartsWith("Music started"));
    }

    [Fact]
    public void BowlsTravelSpawnSevenAndEmptyOnesAreMovedOutAtWaypointTwelve()
    {
        NewRound();
        // At 2.3 s only one bowl exists; by 2.4 s a second has spawned.
        GamePlayScene.Wait(2.3f);
        Assert.Single(GamePlayScene.bowls);
        GamePlayScene.Wait(0.1f);
        Assert.Equal(2, GamePlayScene.bowls.Count);
        GamePlayScene.Wait(27.0f);
        Assert.Equal(7, GamePlayScene.bowls.Count);
        // After 29.4 s the count has stopped at seven; the first bowl tests false as a destroyed
        // object, yet m_pointIndex still shows it got to waypoint 12.
        Assert.False(GamePlayScene.bowls[0]);
        Assert.Equal(12, GamePlayScene.bowls[0].m_pointIndex);
        Assert.Contains("Sound: remove bowl", Player.log);
    }

    [Fact]
    public void HeldTouchOnBackgroundOpensCentreGateAndReleaseClosesItWithDropSound()
    {
        NewRound();
        // A press on the background at the origin opens the centre pair, Gate1 and Gate2, within a
        // second.
        Player.MouseDown(new Vector3(0.0f, 0.0f, 0.0f));
        GamePlayScene.Wait(1.0f);
        Assert.Equal(-90.0, Angle("Gate1"), 0.01);
        Assert.Equal(90.0, Angle("Gate2"), 0.01);
        // The drop sound belongs to the release, not to the press.
        Assert.DoesNotContain("Sound: drop fish", Player.log);
        Player.MouseUp(new Vector3(0.0f, 0.0f, 0.0f));
        GamePlayScene.Wait(1.0f);
        Assert.Equal(0.0, Angle("Gate1"), 0.01);
        Assert.Equal(0.0, Angle("Gate2"), 0.01);
        Assert.Contains("Sound: drop fish", Player.log);
    }

    [Fact]
    public void TouchOnButtonOpensNoGateAndReleaseOnUnpressedButtonDoesNothing()
    {
        NewRound();
        // The pause button sits at (5, 4.5); pressing there must not open a gate.
        Player.MouseDown(new Vector3(5.0f, 4.5f, 0.0f));
        GamePlayScene.Wait(1.0f);
        Assert.Equal(0.0, Angle("Gate1"), 0.01);
        Player.MouseUp(new Vector3(0.0f, 0.0f, 0.0f));
        GamePlayScene.Wait(Frame);
        // This release follows one already made elsewhere, so the button is no longer pressed and
        // no pause screen appears.
        Player.MouseUp(new Vector3(5.0f, 4.5f, 0.0f));
        GamePlayScene.Wait(Frame);
        Assert.Null(Find("PauseScreen(Clone)"));
    }

    [Fact]
    public void SideGatesOpenByThemselvesRightPairFirstThenLeft()
    {
        NewRound();
        // At 4.4 s the right pair is near fully open while Gate3 is still shut; by 5.0 s Gate5 is
        // closed again, and at 8.4 s the left pair is open.
        GamePlayScene.Wait(4.4f);
        Assert.InRange(Angle("Gate5"), -90.0f, -80.0f);
        Assert.InRange(Angle("Gate6"), 80.0f, 90.0f);
        Assert.Equal(0.0, Angle("Gate3"), 0.01);
        GamePlayScene.Wait(0.6f);
        Assert.Equal(0.0, Angle("Gate5"), 0.01);
        GamePlayScene.Wait(3.4f);
        Assert.InRange(Angle("Gate3"), -90.0f, -80.0f);
        Assert.InRange(Angle("Gate4"), 80.0f, 90.0f);
        Assert.Equal(0.0, Angle("Gate5"), 0.01);
    }

    [Fact]
    public void FishEnteringBowlScoresItsValueWhichRisesWithColour()
    {
        NewRound();
        // The first entry adds 1 and turns the fish red.
        EnterFirstBowl("Fish1");
        Assert.Equal("Score: 1", Text("Score"));
        Assert.Equal(new Color(1.0f, 0.0f, 0.0f), Find("Fish1").GetComponent<SpriteRenderer>().color);
        // The fish leaves the trigger before it enters again.
        Contact(GamePlayScene.bowls[0].m_enterTrigger.gameObject, "OnTriggerExit2D", "Fish1");
        EnterFirstBowl("Fish1");
        // The second entry adds 2, giving 3; the fish's value then reads 3 and it turns green.
        Assert.Equal("Score: 3", Text("Score"));
        Assert.Equal(3, Find("Fish1").GetComponent<Ball>().m_value);
        Assert.Equal(new Color(0.0f, 1.0f, 0.0f), Find("Fish1").GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void BowlHoldsItsFishPastWaypointEightAndTipsThemOutTurningAFullCircleAtTheEnd()
    {
        NewRound();
        EnterFirstBowl("Fish1");
        EnterFirstBowl("Fish2");
        // Fish2 leaves the bowl, so after the wait only Fish1 is held: kinematic and parented to
        // the enter trigger.
        Contact(GamePlayScene.bowls[0].m_enterTrigger.gameObject, "OnTriggerExit2D", "Fish2");
        GameObject fish = Find("Fish1");
        GamePlayScene.Wait(20.0f);
        Assert.True(fish.rigidbody2D.isKinematic);
        Assert.False(Find("Fish2").rigidbody2D.isKinematic);
        Assert.Same(GamePlayScene.bowls[0].m_enterTrigger.transform, fish.transform.parent);
        var angles = new List<float>();
        // Records the bowl's angle each frame for 960 frames, while it tips past -120 and 120
        // degrees and comes back to 0.
        for (int i = 0; i < 16 * 60; i++)
        {
            GamePlayScene.Wait(Frame);
            angles.Add(GamePlayScene.Angle(GamePlayScene.bowls[0].gameObject));
        }
        // Once tipped out, the fish is released: no longer kinematic and without a parent.
        Assert.False(fish.rigidbody2D.isKinematic);
        Assert.Null(fish.transform.parent);
        Assert.Contains(angles, angle => System.Math.Abs(angle + 120.0f) < 1.0f);
        Assert.Contains(angles, angle => System.Math.Abs(angle - 120.0f) < 1.0f);
        Assert.Equal(0.0, angles[angles.Count - 1], 0.01);
    }

    [Fact]
    public void LostFishLowerTheCountAndTheLastEndsTheRoundOnce()
    {
        // Set first, so a score of 1 counts as a new high.
        PlayerPrefs.SetInt("HighScore", 0);
        NewRound();
        EnterFirstBowl("Fish1");
        Lose(1);
        Assert.Equal("Fishes : 4", Text("FishCount"));
        Assert.Null(Find("GameOverScreen(Clone)"));
        Lose(2, 3, 4, 5);
        Assert.Equal("Score: 1", Text("GameOverScore"));
        Assert.Equal("New High: 1", Text("GameOverHighScore"));
        // The new high score is written to PlayerPrefs.txt under the persistent data path when the
        // round ends.
        Assert.Contains("HighScore=1", File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt")));
        Assert.Contains("Music stopped (GameController)", Player.log);
        // Losing a fish after game over must not replay the sound or add a second screen.
        Lose(5);
        Assert.Single(Player.log, "Sound: game over");
        Assert.Single(Player.scene, go => go.name == "GameOverScreen(Clone)");
    }

    [Fact]
    public void NewHighScoreIsCelebratedOnceAndLowerScoreKeepsIt()
    {
        PlayerPrefs.SetInt("HighScore", 0);
        NewRound();
        EnterFirstBowl("Fish1");
        Lose(1, 2, 3, 4, 5);
        Assert.Equal("New High: 1", Text("GameOverHighScore"));
        // A second round scoring 0 shows the kept high of 1 without the New prefix.
        GameOver();
        Assert.Equal("Score: 0", Text("GameOverScore"));
        Assert.Equal("High: 1", Text("GameOverHighScore"));
        Assert.Equal(1, PlayerPrefs.GetInt("HighScore", 0));
    }

    [Fact]
    public void PauseButtonAndEscapePauseTheRoundBehindTheirScreens()
    {
        NewRound();
        GamePlayScene.Tap(5.0f, 4.5f);
        Assert.NotNull(Find("PauseScreen(Clone)"));
        Vector3 paused = FirstBowl();
        GamePlayScene.Wait(1.0f);
        Assert.Equal(paused, FirstBowl());
        // The tap at (0, -2) on the pause screen resumes; within 0.2 s the bowl has moved.
        GamePlayScene.Tap(0.0f, -2.0f);
        GamePlayScene.Wait(0.2f);
        Assert.Null(Find("PauseScreen(Clone)"));
        Assert.NotEqual(paused, FirstBowl());

        // Escape during play opens the rating screen, which also freezes the bowl.
        Player.Key(KeyCode.Escape);
        GamePlayScene.Wait(Frame);
        Assert.NotNull(Find("RatingScreen(Clone)"));
        paused = FirstBowl();
        GamePlayScene.Wait(1.0f);
        Assert.Equal(paused, FirstBowl());
    }

    [Fact]
    public void HelpShownOnlyForShowHelpOneShowsHighScoreAndOkResumes()
    {
        PlayerPrefs.SetInt("HighScore", 7);
        // With HighScore set to 7, the help screen shows 7, and play stays frozen until the tap at
        // (0, -3).
        NewRound(showHelp: 1);
        Assert.True(Find("HelpScreen").activeSelf);
        Assert.Equal("7", Text("HelpHighScore"));
        Vector3 paused = FirstBowl();
        GamePlayScene.Wait(1.0f);
        Assert.Equal(paused, FirstBowl());
        GamePlayScene.Tap(0.0f, -3.0f);
        GamePlayScene.Wait(0.5f);
        Assert.False(Find("HelpScreen").activeSelf);
        Assert.NotEqual(paused, FirstBowl());

        NewRound(showHelp: 2);
        Assert.False(Find("HelpScreen").activeSelf);
    }

    [Fact]
    public void GameOverScreenButtonsAndEscapeLeaveAsTheyShould()
    {
        PlayerPrefs.SetInt("HighScore", 12);
        GameOver();
        GamePlayScene.Tap(1.0f, -2.0f);
        // The shared text holds the stored high of 12, not the round's score of 0.
        Assert.Contains(Player.log, line => line.StartsWith("Share: ") && line.Contains(" 12 "));
        GamePlayScene.Tap(3.0f, -2.0f);
        Assert.Contains("Rating page asked for", Player.log);
        Player.Key(KeyCode.Escape);
        GamePlayScene.Wait(Frame);
        Assert.Equal("Loaded level GamePlay", Player.log[^1]);

        GameOver();
        // Set after the round starts, so only the button at (-3, -2) can reset it to 0.
        PlayerPrefs.SetInt("ShowHelp", 1);
        GamePlayScene.Tap(-3.0f, -2.0f);
        Assert.Equal(0, PlayerPrefs.GetInt("ShowHelp", 1));
        int ad = Player.log.FindIndex(line => line.StartsWith("Ad:"));
        // The Ad line must be followed immediately by reloading GamePlay.
        Assert.True(ad >= 0 && Player.log[ad + 1] == "Loaded level GamePlay");

        GameOver();
        // Shows the interstitial first; the button at (-1, -2) then loads Menu and the gameplay
        // objects are gone.
        Find("Ads").GetComponent<TGCustomAds>().ShowInterstitial();
        GamePlayScene.Tap(-1.0f, -2.0f);
        Assert.Contains("Loaded level Menu", Player.log);
        Assert.Empty(Player.scene);
    }

    [Fact]
    public void WithoutTheAdObjectTheGameOverScreenLoadsAtOnce()
    {
        NewRound();
        // Without the Ads object, Escape on the game-over screen reloads GamePlay with no Ad line
        // logged.
        UnityEngine.Object.Destroy(Find("Ads"));
        GamePlayScene.Wait(Frame);
        Lose(1, 2, 3, 4, 5);
        Player.Key(KeyCode.Escape);
        GamePlayScene.Wait(Frame);
        Assert.Equal("Loaded level GamePlay", Player.log[^1]);
        Assert.DoesNotContain(Player.log, line => line.StartsWith("Ad:"));
    }

    [Fact]
    public void QuittingEndsTheSessionLog()
    {
        NewRound();
        Player.Quit();
        Assert.Contains("Session log ended", Player.log);
    }
}
