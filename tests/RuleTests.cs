// The rules that the jobs rest on: misses, the bomb, snow, time, the obstacle, combos, big items and
// the game over screen.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts a round or the game over scene, sets up one case by placing items, setting
/// scores or sending messages, and then checks the score, time scale, deadline, preferences or
/// objects that follow. Items are placed still by index, and swipes cross them at world positions
/// through Play's pixel mapping. The worked scores follow from item 3 giving 10, item 4 giving 20
/// and item 5 giving 30 points when sliced alone.
/// </summary>
public class RuleTests : Play
{
    /// <summary>
    /// Puts the item half a unit below y -10 and moves it straight up or down at the speed; a
    /// negative speed makes it fall.
    /// </summary>
    static GameObject Falling(int item, float speed)
    {
        var placed = Place(item, 0, -10.5f);
        placed.rigidbody.velocity = new Vector3(0, speed, 0);
        return placed;
    }

    [Fact]
    public void OnlyAFallingItemThatIsNoBombCountsAsAMissInLivesMode()
    {
        var model = Round(0);
        var rising = Falling(3, 1);
        var bomb = Falling(0, -1);
        // A rising item and a falling bomb both stay in the scene and count no miss.
        Run("wait 0.02");
        Assert.Equal(0, GameHistory.getInstance().MissedCounter);
        Assert.True(rising && bomb);

        // A falling item that is no bomb counts one miss, turns the first life cross red, and is
        // removed.
        var missed = Falling(3, -1);
        Run("wait 0.02");
        Assert.Equal(1, GameHistory.getInstance().MissedCounter);
        Assert.Equal("Red Cross", model.LifeCrosses[0].GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("Cross", model.LifeCrosses[1].GetComponent<SpriteRenderer>().sprite.name);
        Assert.False(missed);

        // In mode 1 the same fall counts no miss.
        Round(1);
        Falling(3, -1);
        Run("wait 0.02");
        Assert.Equal(0, GameHistory.getInstance().MissedCounter);
    }

    [Fact]
    public void BombEndsTheRoundInSlowMotionAndKeepsTheBest()
    {
        PlayerPrefs.SetFloat("HighScore0", 10);
        var model = Round(0);
        GameHistory.getInstance().CurrentScore = 40;
        Place(0, 0, 0);
        // Slicing a bomb ends the round at once, slows time to 0.4 and stores the score of 40 as
        // the best over the old 10.
        Assert.Contains("sound: Bomb Sound", Swipe(-4.5f, 5.5f));
        Assert.Equal(ScreenList.GAME_OVER, model.CurrentScreen);
        Assert.Equal(0.4f, Time.timeScale);
        Assert.Equal(40, PlayerPrefs.GetFloat("HighScore0"));

        // After game over a sliced item adds no score, and the GameOver scene loads between 1.9
        // and 2.3 s of waiting later.
        Place(5, 0, 0);
        Swipe(-4.5f, 5.5f);
        Assert.Equal(40, GameHistory.getInstance().CurrentScore);
        Run("wait 1.9");
        Assert.Equal("GameScene", Scene);
        Run("wait 0.4");
        Assert.Equal("GameOver", Scene);
    }

    [Fact]
    public void SnowSlowsTimeForFourSecondsOnce()
    {
        Round(0);
        Place(2, 0, 0);
        Swipe(-4.5f, 5.5f);
        // At a time scale of 0.4, four game seconds take 4 / 0.4 = 10 s of waiting; 0.1 + 1.3 +
        // 8.6 = 10, after which the scale is back at 1.3 and the snow screen is gone.
        Assert.Equal(0.4f, Time.timeScale);
        var snow = Find("SnowFullScreen(Clone)").GetComponent<ParticleEmitter>();
        Run("wait 0.1");
        Assert.False(snow.emit);
        Run("wait 1.3");
        Assert.True(snow.emit);

        Place(2, 0, 0);
        Swipe(-4.5f, 5.5f);
        // A second snow slice while the first still runs adds no second snow screen.
        Assert.Single(Engine.Scene, o => o.name == "SnowFullScreen(Clone)");
        Run("wait 8.6");
        Assert.Equal(1.3f, Time.timeScale);
        Assert.Null(Find("SnowFullScreen(Clone)"));
    }

    [Fact]
    public void TimeItemPushesTheDeadlineBackFiveSeconds()
    {
        Round(1);
        float deadline = GameHistory.getInstance().GameOverTime;
        Place(1, 0, 0);
        Swipe(-4.5f, 5.5f);
        // The deadline moves 5 s later, and a tooltip shows the gain for under 0.8 s.
        Assert.Equal(deadline + 5, GameHistory.getInstance().GameOverTime);
        Assert.Equal("+5\nTime", Find("ToolTip3DText(Clone)").GetComponent<TextMesh>().text);
        Run("wait 0.8");
        Assert.Null(Find("ToolTip3DText(Clone)"));
    }

    [Fact]
    public void ObstacleCostsAHundredAndTwentyButNotBelowZero()
    {
        Round(2);
        var history = GameHistory.getInstance();
        history.CurrentScore = 200;
        // Swiping along y 2 hits the obstacle: 200 − 120 = 80, and the next hit takes 80 − 120
        // only down to 0, while the obstacle stays.
        var hit = Swipe(-4.5f, 5.5f, 2);
        Assert.Contains("sound: Obstacle Sound", hit);
        Assert.Equal(80, history.CurrentScore);
        Assert.Equal("-120", Find("ToolTip3DTextRed(Clone)").GetComponent<TextMesh>().text);
        Assert.NotNull(Find("Obstacle(Clone)"));

        Run("wait 0.2");
        Swipe(-4.5f, 5.5f, 2);
        Assert.Equal(0, history.CurrentScore);
    }

    [Fact]
    public void ThreeSlicesInQuickSuccessionShowACombo()
    {
        Round(0);
        Place(3, -2.5f, 0);
        Place(4, -0.5f, 0);
        Place(5, 1.5f, 0);
        // One swipe slices items 3, 4 and 5 for 10 + 20 + 30 = 60; 0.3 s later a combo of 3 adds
        // 180, for 240.
        Swipe(-4.5f, 5.5f);
        Assert.Equal(60, GameHistory.getInstance().CurrentScore);
        Run("wait 0.3");
        Assert.Equal(240, GameHistory.getInstance().CurrentScore);
        Assert.Equal("COMBO\n  3", Find("ToolTip3DText(Clone)").GetComponent<TextMesh>().text);

        Run("wait 1");
        // Three swipes with one item each add 3 × 10 = 30, for 270, and show no combo.
        foreach (float x in new[] { -2.5f, -0.5f, 1.5f })
        {
            Place(3, x, 0);
            Swipe(-4.5f, 5.5f);
        }
        Run("wait 0.3");
        Assert.Equal(270, GameHistory.getInstance().CurrentScore);
        Assert.Null(Find("ToolTip3DText(Clone)"));
    }

    [Fact]
    public void BigItemScoresOnEveryHitAndIsSlicedTwoSecondsLater()
    {
        var model = Round(0);
        var big = Place(10, 0, 0);
        // Each swipe meets the item in its last frame, so the camera's shake moves no later ray.
        Swipe(-6.5f, -0.5f);
        // Each hit on the big item scores 10 and makes it kinematic, and the next throw moves
        // about 2.4 s ahead.
        Assert.Equal(10, GameHistory.getInstance().CurrentScore);
        Assert.True(big && big.rigidbody.isKinematic);
        Assert.InRange(model.NextThrowTime - Time.time, 2.3f, 2.5f);
        Run("wait 0.2");
        Swipe(-6.5f, -0.5f);
        Assert.Equal(20, GameHistory.getInstance().CurrentScore);

        // Within 1.3 s more the big item is sliced for a last 10 points, making 10 + 10 + 10 = 30.
        var sliced = Run("wait 1.3");
        Assert.False(big);
        Assert.Contains("sound: Slice Sound", sliced);
        Assert.Equal(30, GameHistory.getInstance().CurrentScore);
    }

    [Fact]
    public void ShareOpensOnceAndTheBoardsShowItsResult()
    {
        Run("load GameOver", "wait 1.1");
        // Pixels 780 to 1180 along y 240 cross the share button; two swipes over it, 2.1 s apart,
        // open the URL only once.
        var shared = Swipe(3.5f, 13.5f, -4) + Run("wait 2.1") + Swipe(3.5f, 13.5f, -4);
        Assert.Single(shared.Split('\n'), l => l.StartsWith("open URL:"));
        Assert.NotNull(Find("FaceBookShare"));

        // The argument selects the failed or the success board, and showing one removes the other.
        Run("send Main Camera ShowFaceBookReturnMessage false");
        Assert.NotNull(Find("FailedBoard"));
        Assert.Null(Find("SuccessBoard"));
        Run("send Main Camera ShowFaceBookReturnMessage true");
        Assert.NotNull(Find("SuccessBoard"));
        Assert.Null(Find("FailedBoard"));

        // A swipe along y -7 closes both the share board and the result board.
        Swipe(-4.5f, 5.5f, -7);
        Assert.Null(Find("FacebookBoard"));
        Assert.Null(Find("SuccessBoard"));
    }

    [Theory]
    [InlineData(50, 70)]
    [InlineData(0, 0)]
    public void GameOverShowsNoRecordOrAdOtherwise(float score, float best)
    {
        // A score under the best, or a score of 0, shows no record text, and with
        // NumberOfTimeGamePlayed at 3 no ad is printed.
        PlayerPrefs.SetFloat("CurrentScore0", score);
        PlayerPrefs.SetFloat("HighScore0", best);
        PlayerPrefs.SetInt("NumberOfTimeGamePlayed", 3);
        var shown = Run("pref Mode 0", "load GameOver", "wait 0.1");
        Assert.Equal("", Find("CongratulationText").GetComponent<TextMesh>().text);
        Assert.DoesNotContain("ad:", shown);
    }
}
