// One test for each job in the jobs list, run as the player runs it.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test drives a scene through Play's host commands, then checks what the game leaves in the
/// shared engine state: the scene name, object positions, renderer and text state, stored
/// preferences and printed lines. GameModel, GameHistory and Thrower are read as singletons or
/// statics, so a test chooses the mode through the "Mode" preference before it loads GameScene.
/// Some tests set model fields or PlayerPrefs directly to reach a case without playing up to it.
/// </summary>
public class JobTests : Play
{
    [Fact]
    public void IntroGoOpensTheMenuAndTheFingerLoopsToItsTarget()
    {
        Run("load Intro Scene", "wait 4");
        var finger = Find("Finger").transform;
        Assert.InRange(finger.position.x, -6f, 0f);
        Run("wait 1.5");
        Assert.InRange(finger.position.x, -12f, -8f);

        // The tap does not change the scene at once; the menu is loaded after a delay of at most
        // 0.6 s.
        Run("tap 640 320");
        Assert.Equal("Intro Scene", Scene);
        Run("wait 0.6");
        Assert.Equal("Main Menu Scene", Scene);
    }

    [Fact]
    public void LivesRoundEndsAtTheThirdMiss()
    {
        Run("pref Mode 0", "load GameScene", "wait 0.5");
        var model = GameModel.getInstance();
        Assert.True(model.LifeCrosses.All(c => c.renderer.enabled));
        Assert.False(model.GuiTimer.renderer.enabled);
        // Mode 0 is the lives mode: every life cross is shown, the timer is hidden, and the
        // thrower uses the lives-and-bomb sequence.
        Assert.Same(Thrower.SequenceForLifeAndBomb, Thrower.sequence);
        // The loop stops as soon as the round leaves GAMEPLAY and caps the wait at 200 × 0.1 = 20
        // s, so a round that never ends fails the asserts below instead of hanging.
        for (int i = 0; i < 200 && model.CurrentScreen == ScreenList.GAMEPLAY; i++)
            Run("wait 0.1");

        Assert.Equal(3, GameHistory.getInstance().MissedCounter);
        Assert.All(model.LifeCrosses, c => Assert.Equal("Red Cross", c.GetComponent<SpriteRenderer>().sprite.name));
        Run("wait 1");
        Assert.Equal("GameOver", Scene);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void TimedRoundsCountDownToTheDeadline(int mode)
    {
        Run("pref Mode " + mode, "load GameScene", "wait 0.5");
        Assert.Equal("00:30", GameModel.getInstance().GuiTimer.text);
        // Mode 1 throws from the bomb-and-time sequence and mode 2 from the time-only one; only
        // mode 2 places an obstacle clone.
        Assert.Same(mode == 1 ? Thrower.SequenceForBombAndTime : Thrower.SequenceForTime, Thrower.sequence);
        Assert.Equal(mode == 2, Find("Obstacle(Clone)") != null);

        // The timer's 30 s run out within this wait, and the round's end prints the Time Up sound.
        var end = Run("wait 22.7");
        Assert.Contains("sound: Time Up Sound", end);
        Assert.Equal(ScreenList.GAME_OVER, GameModel.getInstance().CurrentScreen);
        Run("wait 1");
        Assert.Equal("GameOver", Scene);
    }

    [Fact]
    public void ThrowerLaunchesTheRowFromItsPointsInTurn()
    {
        var model = Round(0);
        var thrower = model.Throwers_UP[0];
        // With the batch number at 2, one ThrowElements call launches two items, each with an Air
        // Swoosh sound, and moves the number on to 3.
        model.currentBatchNumber = 2;
        var swooshes = Run("send Thrower Up Left ThrowElements");
        // Splitting on the sound text gives one more piece than it occurs, so 3 pieces mean 2
        // swooshes.
        Assert.Equal(2, swooshes.Split("sound: Air Swoosh Sound").Length - 1);
        Assert.Equal(3, model.currentBatchNumber);

        Run("wait 0.02");
        var first = Find("Item 3(Clone)");
        // The items leave the thrower's source points in turn: after one 0.02 s step only the
        // first is out, at point 0 and rising faster than 10 units a second; the second appears at
        // point 1 within 0.15 s more.
        Assert.Equal(thrower.SourcePositions[0].position.x, first.transform.position.x, 1);
        Assert.True(first.rigidbody.velocity.y > 10);
        Assert.Null(Find("Item 4(Clone)"));
        Run("wait 0.15");
        Assert.Equal(thrower.SourcePositions[1].position.x, Find("Item 4(Clone)").transform.position.x, 1);

        Run("wait 3.9");
        // About 4 s after its throw the first item has been destroyed, which the object's bool
        // conversion reports as false.
        Assert.False(first);
    }

    [Fact]
    public void FastSwipeSlicesAnItemForItsScore()
    {
        Round(0);
        var item = Place(5, 0, 0);
        // Swipe maps world x to pixels at 40 per unit from x -16, so this swipe runs from pixel
        // 616 to 624 along y 400 and leaves the item at x 0 whole.
        Swipe(-0.6f, -0.2f);
        Assert.True(item);

        // From -4.5 to 5.5 is pixels 460 to 860; this swipe slices item 5 for 30 points and leaves
        // a splash that is gone within 1 s.
        var sliced = Swipe(-4.5f, 5.5f);
        Assert.False(item);
        Assert.Contains("sound: Slice Sound", sliced);
        Assert.Equal(30, GameHistory.getInstance().CurrentScore);
        Assert.NotNull(Find("Splash(Clone)"));
        Run("wait 1");
        Assert.Null(Find("Splash(Clone)"));

        // A collider without a Throwable is passed on and ignored.
        new GameObject("Sign").AddComponent<Collider>().size = new Vector3(2, 2, 1);
        Assert.DoesNotContain("error", Swipe(-4.5f, 5.5f));
    }

    [Fact]
    public void ScoresAreKeptPerModeAndTheBestOnlyRises()
    {
        Run("load Main Menu Scene");
        GameModel.getInstance().CurrentMode = GameMode.BONUS;
        // The 1 in the key names is the BONUS mode's number, so these writes reach only that
        // mode's scores.
        PlayerPrefs.SetFloat("HighScore1", 45);
        var history = GameHistory.getInstance();
        history.CurrentScore = 50;
        Assert.Equal(50, PlayerPrefs.GetFloat("CurrentScore1"));
        // A best of 40 under the stored 45 leaves 45; 60 replaces it, and mode 1's round then
        // shows 60 as the best.
        history.HighScore = 40;
        Assert.Equal(45, PlayerPrefs.GetFloat("HighScore1"));
        history.HighScore = 60;
        Assert.Equal(60, PlayerPrefs.GetFloat("HighScore1"));

        Run("pref Mode 1", "load GameScene", "wait 0.1");
        Assert.Equal("60", GameModel.getInstance().GuiBestScore.text);
    }

    [Fact]
    public void PauseFreezesTimeUntilResumeAndQuitOpensTheMenu()
    {
        Round(0);
        Run("tap 1220 740");
        Assert.NotNull(Find("Window"));
        Assert.Null(Find("PausePlayButton"));
        // The pause button sets the time scale to 0, so Time.time stands still through the 1 s
        // wait.
        Assert.Equal(0, Time.timeScale);
        float frozen = Time.time;
        Run("wait 1");
        Assert.Equal(frozen, Time.time);

        // In the pause window, the tap at x 520 resumes the round and the one at x 760 quits to
        // the menu; both leave the time scale at 1.
        Run("tap 520 400");
        Assert.Null(Find("Window"));
        Assert.Equal(1, Time.timeScale);

        Run("tap 1220 740", "tap 760 400");
        Assert.Equal("Main Menu Scene", Scene);
        Assert.Equal(1, Time.timeScale);
    }

    [Theory]
    [InlineData("GameScene", 0.8)]
    [InlineData("GameOver", 0.6)]
    public void EscapeFadesToTheMenu(string scene, float seconds)
    {
        // Escape starts a fade rather than a load: from GameScene the menu is loaded within 0.8 s,
        // from GameOver within 0.6 s.
        Run("pref Mode 0", "load " + scene, "wait 0.5", "key Escape");
        Assert.Equal(scene, Scene);
        Run("wait " + seconds);
        Assert.Equal("Main Menu Scene", Scene);
    }

    [Fact]
    public void GameOverShowsTheScoresAndRetryOpensTheGame()
    {
        // A score equal to the best shows NEW RECORD; with NumberOfTimeGamePlayed at 2 the
        // interstitial ad is printed.
        PlayerPrefs.SetFloat("CurrentScore0", 70);
        PlayerPrefs.SetFloat("HighScore0", 70);
        PlayerPrefs.SetInt("NumberOfTimeGamePlayed", 2);
        var shown = Run("pref Mode 0", "load GameOver", "wait 1.1");
        Assert.Equal("70", Find("ScoreValue").GetComponent<TextMesh>().text);
        Assert.Equal("70", Find("HighScoreValue").GetComponent<TextMesh>().text);
        Assert.Equal("NEW RECORD", Find("CongratulationText").GetComponent<TextMesh>().text);
        Assert.Contains("ad: interstitial shown", shown);

        // Pixels 200 to 440 along y 240 are world x -11 to -5 at y -4 by Swipe's mapping; this
        // swipe starts a new round.
        Run("swipe 200 240 440 240", "wait 0.6");
        Assert.Equal("GameScene", Scene);
    }

    [Theory]
    [InlineData("Arcade Game Scene", "Time left : 01:00")]
    [InlineData("Zen Game Scene", "Time left : 02:00")]
    public void ArcadeRoundThrowsBoxesUntilTheTimeRunsOut(string scene, string timer)
    {
        var shown = Run("load " + scene, "wait 1");
        Assert.Contains("GUI: " + timer, shown);
        var boxes = Engine.Scene.Where(o => o.name.StartsWith("Box")).ToList();
        Assert.Equal(2, boxes.Count);
        Assert.Contains(boxes, b => b.transform.position.x < 0 && b.rigidbody.velocity.x > 0);
        Assert.Contains(boxes, b => b.transform.position.x > 0 && b.rigidbody.velocity.x < 0);

        // Sending increaseScore raises the score to 1, which the GUI box prints on the next frame
        // and the Score preference stores.
        Assert.Contains("GUI: Score : 1", Run("send Main Camera increaseScore", "wait 0.02"));
        Assert.Equal(1, PlayerPrefs.GetInt("Score"));

        Run("tap 150 735");
        float paused = Time.time;
        Run("wait 1");
        Assert.Equal(paused, Time.time);
        Run("tap 150 735");

        // The paused second does not count, so the scene is still loaded at 58.5 s of a 60 s timer
        // (118.5 s of 120 s) and gives way to Game Over Scene within 2 s more.
        Run("wait " + (scene == "Zen Game Scene" ? 117.5 : 57.5));
        Assert.Equal(scene, Scene);
        Run("wait 2");
        Assert.Equal("Game Over Scene", Scene);
    }

    [Fact]
    public void ScenesFadeOutAsTheyStartAndInAsTheyAreLeft()
    {
        Run("load GameOver", "wait 0.02");
        var cover = Find("Fader").renderer;
        // The fader almost fully covers the scene at the start, is clear after 0.62 s, and is
        // partly covering again 0.3 s after Escape.
        Assert.True(cover.color.a > 0.9f);
        Run("wait 0.6");
        Assert.Equal(0, cover.color.a);
        Run("key Escape", "wait 0.3");
        Assert.InRange(cover.color.a, 0.4f, 0.8f);
    }

    [Fact]
    public void DecorationsMoveOnTheirOwn()
    {
        Round(2);
        var ninja = Find("Ninja").transform;
        var obstacle = Find("Obstacle(Clone)").transform;
        Assert.Equal(-12, ninja.position.x);
        // Dividing by 1.3, the time scale this round runs at, makes the wait 5 s of game time, by
        // which the ninja has gone from x -12 to 0.
        Run("wait " + (5 / 1.3f));
        Assert.Equal(0, ninja.position.x);
        Assert.InRange(Find("Sun").transform.rotation.eulerAngles.z, 0, 45);
        // The first turn took 5 s; 3.5 s into the second, of 4.5 s, it stands at 360 + 280.
        Run("wait " + (2.25f / 1.3f));
        Assert.InRange(obstacle.rotation.eulerAngles.z, 630, 655);
    }
}
