/*
 * Drives the game through host command strings such as "click", "wait" and "net off" to check the
 * first start, later starts and that each scene is reachable. A first start shows the name panel;
 * the shared Register and KeepAvatar commands complete it. Stopping the host and starting again
 * reuses the same data folder, so saved PlayerPrefs carry into the next run. Routes feeds the
 * theory a scene name and a '|'-joined command list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void FirstStartAsksForANameAndTheNextStartWelcomesThePlayer()
    {
        StartGame();
        // The name panel at the origin means it is on screen for a first start.
        var enterName = GameObject.Find("EnterName").GetComponent<RectTransform>();
        Assert.Equal(Vector2.zero, enterName.anchoredPosition);
        // GameObject.Find returns only active objects, so null here means the welcome text is
        // hidden until a name exists.
        Assert.Null(GameObject.Find("WelcomeText"));

        Run(Register);
        Run(KeepAvatar);
        // Online, registration completes at once and sets the flag to 1.
        Assert.Equal(1, PlayerPrefs.GetInt("P_REGISTEREDUSER"));

        // The next run: a new host and server on the same data folder.
        Example.GameHost.Stop();
        StartGame();
        Run("wait 0.1");
        Assert.Contains("Welcome Ravi", Example.GameHost.Show());
        Assert.Contains("AvatarAction: Change Picture", Example.GameHost.Show());
        // On a returning start the name panel is moved off the origin and the play button is
        // centred horizontally.
        Assert.NotEqual(Vector2.zero, GameObject.Find("EnterName").GetComponent<RectTransform>().anchoredPosition);
        Assert.Equal(0f, GameObject.Find("PlayBtn").GetComponent<RectTransform>().anchoredPosition.x);
        Run("click ShowGlobalLeaderboard", "wait 1");
        Assert.Contains("YouRank/Rank: 1\n", Example.GameHost.Show());
        Assert.Empty(Engine.Reports);
    }

    [Fact]
    public void AFirstStartOfflineRegistersOnTheNextStartOnlineWithTheNameAndAPictureScreenThatLeadsToTheMenu()
    {
        StartGame();
        Run("net off");
        Run(Register);
        Run(KeepAvatar);
        // Offline the flag stays 0; the next online start registers the stored name instead.
        Assert.Equal(0, PlayerPrefs.GetInt("P_REGISTEREDUSER"));

        Example.GameHost.Stop();
        StartGame();
        Run("wait 1");
        Assert.Equal(1, PlayerPrefs.GetInt("P_REGISTEREDUSER"));
        Assert.Contains("WelcomeText: Welcome Ravi\n", Example.GameHost.Show());
        // The picture screen at x 0 is on screen and must be passed before the menu.
        Assert.Equal(0f, GameObject.Find("SelectPictureScreen").GetComponent<RectTransform>().anchoredPosition.x);
        Run("click AvatarOptionSelected", "click AvatarSelected", "wait 1", "click PlayBtn", "wait 1");
        Assert.Equal("ModeSelection", Scene);
    }

    /// <summary>
    /// Match scenes are named after the selected team, so the IND and MI rows end in a match.
    /// </summary>
    public static IEnumerable<object[]> Routes()
    {
        yield return new object[] { "ModeSelection", "click PlayBtn" };
        yield return new object[] { "CWCTeamSelection", "click PlayBtn|click OnCWCSelected" };
        yield return new object[] { "IPLTeamSelection", "click PlayBtn|click OnIPLSelected" };
        yield return new object[] { "MatchSelection", "click PlayBtn|click OnCWCSelected|click SelectTeam:IND" };
        yield return new object[] { "IND", "click PlayBtn|click OnCWCSelected|click SelectTeam:IND|click PlayGame:1" };
        yield return new object[] { "MI", "click PlayBtn|click OnIPLSelected|click SelectTeam:MI|click PlayGame:3" };
        yield return new object[] { "ChallengeModePlay", "click PlayBtn|click OnChallengeSelected" };
        yield return new object[] { "KnockoutModePlay", "click PlayBtn|click OnKnockoutSelected" };
        yield return new object[] { "PracticeModePlay", "click PlayBtn|click OnPracticeSelected" };
        // One wicket and no tap: the ball is bowled; Skip on the save-me screen moves on.
        yield return new object[] { "GameOverScene", "click PlayBtn|click OnCWCSelected|click SelectTeam:IND|click PlayGame:1|wait 15|click OnSkipClicked" };
    }

    [Theory]
    [MemberData(nameof(Routes))]
    public void EverySceneIsReachedThroughTheButtonsAndRunsWithoutAFault(string scene, string route)
    {
        StartGame();
        Run(Register);
        // Split into single commands, run in order.
        Run(route.Split('|'));
        Run("wait 0.5");

        Assert.Equal(scene, Scene);
        Assert.Empty(Engine.Reports);
    }
}
