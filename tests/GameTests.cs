// One test a job, through the example's level and frame step; one class, since the engine's state is static.
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit builds a new instance for each test, so every test gets a fresh Level and, with it, a
/// running timeScale and a cleared quit flag.
/// </summary>
public class GameTests
{
    readonly Level level = new();

    Vector2 Velocity => level.physics.rb.velocity;

    [Fact]
    public void KeysThrustTheirWayAndPlaySmoke()
    {
        Assert.False(level.physics.smoke.isPlaying);
        level.Command("WD 10");
        var before = Velocity;
        Assert.True(before.x > 0 && before.y > 0 && level.craft.transform.position.y > 0);
        Assert.True(level.physics.smoke.isPlaying);
        level.Command("AS 10");
        Assert.True(Velocity.x < before.x && Velocity.y < before.y);
        // Opposite keys take away from both axes the same amount that they add, to four decimals.
        Assert.Equal(before.y - Velocity.y, before.x - Velocity.x, 4);
    }

    [Fact]
    public void ThrustStopsPastSpeedCap()
    {
        level.physics.maxSpeed = 0.03f;
        level.Command("D 5");
        // The result is 0.04, not 0.03, so the step that crosses the cap still lands and the
        // frames after it add nothing.
        Assert.Equal(0.04, Velocity.x, 4);
    }

    [Fact]
    public void BudgetStopsThrustButCountingGoesOn()
    {
        // Two held keys count two a frame: 149 frames times 2 is 298, and one more frame reaches
        // the budget of 300.
        Assert.Contains("bar 298/300", level.Command("WD 149"));
        level.Command("WD 1");
        var spent = Velocity;
        // Past the budget the bar keeps counting, from 300 to 305, while the velocity stays where
        // it was.
        Assert.Contains("bar 305/300", level.Command("W 5"));
        Assert.Equal(spent, Velocity);
    }

    [Fact]
    public void EscapeFreezesAndResumes()
    {
        Assert.EndsWith("time stopped shown: Restart Resume Off", level.Command("escape"));
        // While time is stopped, Frame skips FixedUpdate, so neither the counter nor the velocity
        // moves.
        level.Command("W 5");
        Assert.Equal(0, level.physics.forceCounter);
        Assert.Equal(0, Velocity.y);
        Assert.EndsWith("time runs shown: ", level.Command("escape"));
        level.Command("escape");
        // The Resume button ends the pause just as a second escape does, and the count picks up
        // from zero, as the bar of 1 shows.
        Assert.EndsWith("time runs shown: ", level.Command("resume"));
        Assert.Contains("bar 1/300", level.Command("W 1"));
    }

    [Fact]
    public void RestartPutsCraftAtRestAndThrustWorksAgain()
    {
        // Three hundred frames use up the whole budget, so the thrust after the restart shows that
        // the restart also resets the counter.
        level.Command("W 300");
        level.Command("hit Finish");
        var screen = level.Command("restart");
        Assert.StartsWith("pos (0.00, 0.00) vel (0.00, 0.00)", screen);
        Assert.EndsWith("shown: ", screen);
        Assert.Equal(0, level.physics.forceCounter);
        level.Command("W 2");
        Assert.True(Velocity.y > 0);
    }

    [Fact]
    public void OffQuitsOnlyFromPauseMenu()
    {
        level.Command("off");
        Assert.False(Application.quitCalled);
        level.Command("escape");
        // Escape shows the pause menu, which makes the Off button active, so only now does the
        // click quit.
        level.Command("off");
        Assert.True(Application.quitCalled);
    }

    [Fact]
    public void FinishShowsScoreAndLocksThrust()
    {
        level.Command("W 10");
        // Hitting any object other than Finish shows nothing.
        Assert.EndsWith("shown: ", level.Command("hit Rock"));
        // The score of 10 matches the ten frames of thrust.
        Assert.EndsWith("shown: YourScoreIs Score:10 Restart", level.Command("hit Finish"));
        level.Command("W 1");
        var locked = Velocity;
        level.Command("W 5");
        Assert.Equal(locked, Velocity);
        // After the finish, a later hit hides the score but leaves Restart shown.
        Assert.EndsWith("shown: Restart", level.Command("hit Rock"));
    }
}
