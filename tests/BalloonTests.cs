/*
 * Plays the balloon mode end to end through scripted menu clicks and frame steps, then reads its
 * labels, live balloons and stored ranking. BalloonGame reaches Airfield0 through the menus and
 * gathers the helpers the two test classes share: one label's text, the five ranking lines, the
 * names of labels printed in yellow and the balloons in the scene. Two of the rules tests store
 * PlayerPrefs scores before starting, so the ranking after the round shows where the new score
 * fell among them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public abstract class BalloonGame : Flight
{
    protected static void StartBalloonGame()
    {
        Do("click No", "click Start", "click Select", "frames 10", "click Take off", "click Balloon", "frames 2");
        Assert.Equal("Airfield0", Application.loadedLevelName);
    }

    protected static string Label(string name) { return Find<UILabel>(name).text; }

    protected static string[] Ranking()
    {
        return new[] { "Text_1st", "Text_2nd", "Text_3rd", "Text_4th", "Text_5th" }.Select(Label).ToArray();
    }

    protected static string[] Yellow()
    {
        // Colors are matched by their printed form, so a label counts as yellow when its color
        // prints the same as Color.yellow.
        return Object.FindObjectsOfType<UILabel>().Where(l => l.color.ToString() == Color.yellow.ToString()).Select(l => l.name).ToArray();
    }

    protected static BalloonBehavior[] Balloons() { return Object.FindObjectsOfType<BalloonBehavior>(); }
}

public class BalloonGameTests : BalloonGame
{
    [Fact]
    public void CountdownTimerBalloonsScoreAndTheResultAtTimeUp()
    {
        StartBalloonGame();
        Do("frames 1");
        Assert.Equal("02:00:00", Label("TimerLabel"));
        Do("frames 10");
        Assert.Equal("3", Label("CountDownLabel"));
        Do("frames 50");
        Assert.Equal("2", Label("CountDownLabel"));
        Do("frames 50");
        Assert.Equal("1", Label("CountDownLabel"));
        Assert.Empty(Balloons());
        Do("frames 50");
        Assert.Equal("", Label("CountDownLabel"));
        Assert.Single(Balloons());
        Do("frames 50");
        Assert.StartsWith("01:58:", Label("TimerLabel"));

        BalloonBehavior balloon = Balloons().Single();
        // Placing the balloon 1.2 above the plane makes them meet, and the next frame scores 200
        // points and starts the balloon's sound.
        balloon.transform.position = Plane.transform.position + new Vector3(0, 1.2f, 0);
        Do("frames 1");
        Assert.Equal("200pt", Label("ScoreLabel"));
        Assert.True(balloon.GetComponent<AudioSource>().isPlaying);
        Do("frames 60");
        // This relies on a destroyed object converting to false, so the balloon is gone within 60
        // frames of being hit.
        Assert.False(balloon);
        Assert.False(Airplane._Crashed);

        var seen = new HashSet<BalloonBehavior>();
        var spawned = new List<int>();
        while (Label("CountDownLabel") != "Finish!!" && Time.timeSinceLevelLoad < 130f)
        {
            Do("frames 1");
            // HashSet.Add is true only the first time a balloon is seen, so each balloon records
            // its spawn second once, cut down to a whole number.
            foreach (BalloonBehavior b in Balloons().Where(seen.Add)) spawned.Add((int)Time.timeSinceLevelLoad);
        }
        Assert.Equal(new[] { 18, 27, 36, 45, 54, 63, 72, 81, 90 }, spawned);
        // The 3-2-1 countdown's 3 s plus the 02:00:00 timer give 123 s, when Finish!! shows,
        // inside the loop's 130 s bound.
        Assert.Equal(123f, Time.timeSinceLevelLoad, 0);
        Assert.Equal("00:00:00", Label("TimerLabel"));
        Assert.Empty(Balloons());
        Assert.Equal("Score : 200 pt", Label("ThisTimeScore"));
        Assert.Equal(new[] { "1st  200 pt", "2nd  0 pt", "3rd  0 pt", "4th  0 pt", "5th  0 pt" }, Ranking());
        Assert.Equal(new[] { "Text_1st" }, Yellow());
    }
}

public class BalloonRuleTests : BalloonGame
{
    [Fact]
    public void ACrashStopsTheGameAndItsButtonShowsTheResult()
    {
        StartBalloonGame();
        Do("frames 200");
        Plane.transform.position = new Vector3(5, 0.2f, 5);
        Do("frames 60");
        Assert.True(Airplane._Crashed);
        Assert.Equal("Finish!!", Label("CountDownLabel"));
        Assert.Null(GameObject.Find("BalloonGenerator"));
        // This reading is kept so that, 50 frames on, the test can check the timer stopped at the
        // crash.
        string timer = Label("TimerLabel");
        Do("frames 50");
        Assert.Equal(timer, Label("TimerLabel"));
        Assert.Equal("", Label("ThisTimeScore"));
        Do("click CRASH", "frames 1");
        Assert.Equal("Score : 0 pt", Label("ThisTimeScore"));
        Do("frames 1");
        Assert.DoesNotContain("CRASH", Shown());
    }

    [Fact]
    public void LeavingTheSignalStopsTheGameAndALowerScorePlacesBelowTheHigherOnes()
    {
        int[] stored = { 1000, 800, 600, 400, 200 };
        string[] keys = { "Score1st", "Score2nd", "Score3rd", "Score4th", "Score5th" };
        for (int i = 0; i < 5; i++) PlayerPrefs.SetInt(keys[i], stored[i]);
        StartBalloonGame();
        Do("frames 10");
        // Sets this round's score to 600. The ranking below shows it placed under the stored 600,
        // in fourth, with the old 400 moving to fifth and 200 dropping out.
        GameObject.Find("ScoreCalculator").SendMessage("ScoreUpdate", 600);
        // Far past the signal range, which ends the round within two frames.
        Plane.transform.position = new Vector3(0, 10, 1900);
        Do("frames 2");
        Assert.Equal("Finish!!", Label("CountDownLabel"));
        Do("click Out of range", "frames 1");
        Assert.Equal(new[] { "1st  1000 pt", "2nd  800 pt", "3rd  600 pt", "4th  600 pt", "5th  400 pt" }, Ranking());
        Assert.Equal(new[] { "Text_4th" }, Yellow());
        Assert.DoesNotContain("Out of range", Shown());
    }

    [Fact]
    public void AScoreThatBeatsNoneStaysUnranked()
    {
        // Every stored score equals the coming 200, and an equal score does not enter the ranking,
        // so no line turns yellow.
        for (int i = 1; i <= 5; i++) PlayerPrefs.SetInt(new[] { "Score1st", "Score2nd", "Score3rd", "Score4th", "Score5th" }[i - 1], 200);
        StartBalloonGame();
        GameObject.Find("ScoreCalculator").SendMessage("ScoreUpdate", 200);
        Do("frames 10");
        Plane.transform.position = new Vector3(0, 10, 1900);
        Do("frames 2", "click Out of range", "frames 1");
        Assert.Equal("Score : 200 pt", Label("ThisTimeScore"));
        Assert.All(Ranking(), r => Assert.EndsWith("  200 pt", r));
        Assert.Empty(Yellow());
    }

    [Fact]
    public void ABalloonThatTouchesTheGroundGoes()
    {
        StartBalloonGame();
        Do("frames 160");
        BalloonBehavior balloon = Balloons().Single();
        // After 160 frames exactly one balloon is up, at a height of 20 to one decimal place.
        Assert.Equal(20f, balloon.transform.position.y, 1);
        balloon.transform.position = new Vector3(100, 0.5f, -100);
        Do("frames 1");
        Assert.False(balloon);
    }
}
