/*
 * Tests a GameManager built at run time, with no console host and no scene, by calling its methods
 * and reading back what they write. The challenge target is checked against each session tier's
 * ranges in PlayerPrefs and public fields. A texture rotation is checked pixel by pixel.
 * Achievement reports are read from Social.Achievements.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameManagerTests : GameTest
{
    /// <summary>Session tiers: balls from Range(min, max) excluding max, runs per ball in
    /// [rpbMin, rpbMax], wickets by the tier's rule (-1: runs / 25 by integer division).</summary>
    [Theory]
    [InlineData(1, 5, 10, 1.8f, 2f, 2, 2)]
    [InlineData(6, 5, 15, 2f, 2.25f, 3, 3)]
    [InlineData(11, 10, 15, 2f, 2.5f, 3, 3)]
    [InlineData(21, 10, 20, 2.25f, 2.75f, 3, 3)]
    [InlineData(31, 20, 25, 2.5f, 3f, 3, 4)]
    [InlineData(41, 20, 30, 2.5f, 3.25f, -1, -1)]
    [InlineData(51, 30, 60, 2.75f, 3.5f, -1, -1)]
    public void ChallengeTargetFollowsTheSessionTier(int session, int ballsMin, int ballsMax, float rpbMin, float rpbMax, int wicketsMin, int wicketsMax)
    {
        GameManager gm = NewGameManager();
        // Seeding with the session number makes each tier's 300 draws repeat from run to run.
        UnityEngine.Random.InitState(session);
        var balls = new System.Collections.Generic.HashSet<int>();
        for (int i = 0; i < 300; i++)
        {
            // SetTarget_ChallengeMode raises TotalSessions by one, as the next assert shows, so it
            // is reset before each draw to keep every draw in the same tier.
            PlayerPrefs.SetInt("TotalSessions", session - 1);
            gm.SetTarget_ChallengeMode();
            Assert.Equal(session, PlayerPrefs.GetInt("TotalSessions"));
            int b = gm.numberOfBallsLeft, runs = gm.numberOfRunsLeft, w = gm.numberOfWicketsLeft;
            balls.Add(b);
            Assert.InRange(b, ballsMin, ballsMax - 1);
            // The bounds are the ceiling of balls times the rate, with 1e-4 of slack for float
            // rounding. For example, 5 balls at 1.8 gives 9.0, which must give 9 and not 10.
            Assert.InRange(runs, (int)Math.Ceiling(b * rpbMin - 1e-4), (int)Math.Ceiling(b * rpbMax + 1e-4));
            // In the open tiers the wickets follow from the runs: 80 runs gives 80 / 25 = 3.
            if (wicketsMin < 0) Assert.Equal(runs / 25, w);
            else Assert.InRange(w, wicketsMin, wicketsMax);
        }
        // With 300 draws, every ball count below the exclusive max must turn up. For 5 to 10 that
        // is the 5 values 5 through 9.
        Assert.Equal(ballsMax - ballsMin, balls.Count);
    }

    [Fact]
    public void RotateTextureTurnsPixelsLeftAndRight()
    {
        GameManager gm = NewGameManager();
        // 3 wide, 2 high; pixel (x, y) holds x + 10 y in red.
        var src = new Texture2D(3, 2);
        // Index i is x = i % 3, y = i / 3, so the first row holds 0, 1, 2 and the second row 10,
        // 11, 12.
        src.SetPixels32(Enumerable.Range(0, 6).Select(i => new Color32((byte)(i % 3 + 10 * (i / 3)), 0, 0, 255)).ToArray());

        Texture2D right = gm.RotateTexture(src, "Right");
        Texture2D left = gm.RotateTexture(src, "Left");

        Assert.Equal((2, 3), (right.width, right.height));
        // Right rotation gives a 2-by-3 texture in which new (x', y') holds the source pixel at (2
        // - y', x'). Its first row is therefore 2, 12.
        Assert.Equal(new byte[] { 2, 12, 1, 11, 0, 10 }, right.GetPixels32().Select(c => c.r));
        Assert.Equal(new byte[] { 10, 0, 11, 1, 12, 2 }, left.GetPixels32().Select(c => c.r));
        // Turning right and then left restores the source's pixel order.
        Assert.Equal(src.GetPixels32().Select(c => c.r), gm.RotateTexture(right, "Left").GetPixels32().Select(c => c.r));
    }

    [Fact]
    public void AchievementTiersReportOnlyTheHighestReached()
    {
        GameManager gm = NewGameManager();

        // 49 is below the lowest tier, so nothing is reported. 150 reports only index 5, with no
        // lower tier alongside it.
        gm.ACH_SingleWicketScore(49);
        Assert.Empty(Social.Achievements);
        gm.ACH_SingleWicketScore(150);
        Assert.Equal(new[] { gm.ACH_ID[5] }, Social.Achievements.Keys);

        Social.Achievements.Clear();
        gm.GAME_SCORE = 420;
        gm.ACH_GameScore();
        Assert.Equal(new[] { gm.ACH_ID[12] }, Social.Achievements.Keys);
        // The tier is reported as complete, at 100 percent.
        Assert.Equal(100.0, Social.Achievements[gm.ACH_ID[12]]);
    }
}
