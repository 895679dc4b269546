using System;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 2, 3 and 8: enter a name and register, edit the name, the daily reward.</summary>
public class NameAndRewardTests : GameTest
{

    /// <summary>The scene object at that path, active or not.</summary>
    static GameObject At(string path) => Engine.SceneObjects.First(o => Example.GameHost.PathOf(o.transform) == path);

    static Vector2 Position(string path) => At(path).GetComponent<RectTransform>().anchoredPosition;

    static GameObject Slot(int day) => At("Canvas/DailyRewards/BtnContainer/Day" + day);

    static string CollectText(int day) => Slot(day).transform.FindChild("CollectBtn").GetChild(0).GetComponent<Text>().text;

    static bool Open(int day) => Slot(day).transform.FindChild("CollectBtn").GetComponent<Button>().interactable;

    static TimeSpan Countdown() => TimeSpan.Parse(At("Canvas/DailyRewards/NextRewardPopup/Text").GetComponent<Text>().text.Split('\n')[1]);

    /// <summary>The server's reply to the global leaderboard request for this player and level.</summary>
    static JsonNode ServerBoard(int level) => Post("get_leaderboard.php", new { dId = PlayerPrefs.GetString("m_did"), level })["data"];

    /// <summary>Offline, the player then scores in a match and comes back to the intro online:
    /// the zero scores are still signed for the zero they send.</summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AnEnteredNameIsWelcomedSavedAndRegisteredWithZeroScores_OfflineOnTheNextIntro(bool offline)
    {
        StartGame();
        if (offline) Run("net off");
        Run(Register);

        Assert.Contains("WelcomeText: Welcome Ravi\n", Example.GameHost.Show());
        Assert.Equal("ravi", PlayerPrefs.GetString("m_pname"));
        Assert.Equal(offline ? 0 : 1, PlayerPrefs.GetInt("P_REGISTEREDUSER"));
        if (offline)
        {
            UnityEngine.Random.InitState(2); // this seed's one tap scores
            Run("click PlayBtn", "click OnCWCSelected", "click SelectTeam:IND", "click PlayGame:1", "wait 4", "tapat 0", "wait 25", "click OnSkipClicked", "wait 1");
            Assert.True(GameManager._obj.GAME_SCORE > 0);
            Assert.Equal(0, PlayerPrefs.GetInt("P_REGISTEREDUSER"));
            Run("net on", "click MainMenu");
        }
        Run("wait 1");

        Assert.Equal(1, PlayerPrefs.GetInt("P_REGISTEREDUSER"));
        Assert.NotEmpty(PlayerPrefs.GetString("m_key"));
        foreach (int level in new[] { 1, 3, 5 })
        {
            JsonNode board = ServerBoard(level);
            Assert.Equal("1", (string)board["position"][0]["rank"]);
            Assert.Equal("1", (string)board["positionDaily"][0]["rank"]);
            Assert.Equal("ravi", (string)board["leaderboard"][0]["name"]);
        }
        Assert.Equal("-", (string)ServerBoard(10)["position"][0]["rank"]);
        // The daily reward check ran: today's slot is open on the reward screen.
        Assert.Equal(Vector2.zero, Position("Canvas/DailyRewards"));
        Assert.True(Open(1));
        Assert.Empty(Engine.Reports);
    }

    /// <summary>ContinueGame swaps the first bad word found (the built-in list, then the server's)
    /// for its pair, and a name led by three spaces becomes "???". The server's "stupid" pairs with
    /// "fool", which the built-in list has already; the words after it keep their own pairs.</summary>
    [Theory]
    [InlineData("ravi shit", "ravi shoot")]
    [InlineData("ravi piss", "ravi pies")]
    [InlineData("   ravi", "???")]
    public void ContinueGameSwapsBadWordsAndTurnsThreeLeadingSpacesIntoQuestionMarks(string typed, string saved)
    {
        StartGame();
        Run("wait 0.1");
        Example.GameHost.NameField(typed); // the host's "type" trims leading spaces
        Run("click ContinueGame", "wait 1");

        Assert.Equal(saved, PlayerPrefs.GetString("m_pname"));
        Assert.Equal(saved, GameManager._obj.m_userName);
    }

    [Fact]
    public void EditNameShowsTheNamePanelAndANewNameIsSavedAndSent()
    {
        StartGame();
        Run(Register);

        Run("click EditName");
        Assert.Equal(Vector2.zero, Position("Canvas/EnterName"));
        Assert.True(At("Canvas/EnterName/backBtn").activeSelf);
        Assert.True(At("Canvas/EnterName/changeAvatar").activeSelf);
        Assert.False(At("Canvas/UserInfo/WelcomeText").activeSelf);

        Run("click backBtn");
        Assert.False(At("Canvas/EnterName").activeSelf);
        Assert.Contains("WelcomeText: Welcome Ravi\n", Example.GameHost.Show());

        Run("click EditName", "type kumar", "click ContinueGame", "wait 1");
        Assert.Contains("WelcomeText: Welcome Kumar\n", Example.GameHost.Show());
        Assert.Equal("kumar", PlayerPrefs.GetString("m_pname"));

        Run("click OnDailyRewardsBack", "click ShowGlobalLeaderboard", "wait 1");
        Assert.Contains("Strip(Clone)/Name: Kumar\n", Example.GameHost.Show());

        // The server's bad words still apply once the intro has loaded again.
        Run("click HideLeaderboard", "click PlayBtn", "wait 1", "back", "wait 1");
        Run("click EditName", "type kumar damn", "click ContinueGame", "wait 1");
        Assert.Equal("kumar dawn", PlayerPrefs.GetString("m_pname"));
        Assert.Empty(Engine.Reports);
    }

    [Fact]
    public void TheDailyRewardIsCollectedAddedToTheNextMatchAndDayTwoOpensOnTheNextServerDay()
    {
        StartGame();
        Run(Register);
        StartGame();
        Run("wait 1");
        Assert.Equal(Vector2.zero, Position("Canvas/DailyRewards"));
        Assert.True(Open(1));
        Assert.False(Open(2));

        Run("click CollectBtn", "wait 0.1");
        Assert.Equal(10, GameManager._obj.RewardedScore);
        Assert.Equal("COLLECTED", CollectText(1));
        Assert.False(Open(1));
        Assert.True(At("Canvas/DailyRewards/NextRewardPopup").activeSelf);
        TimeSpan before = Countdown();
        Run("wait 2");
        Assert.InRange((before - Countdown()).TotalSeconds, 1, 3);

        Run("click OnDailyRewardsBack");
        Assert.Equal(new Vector2(0, -1200), Position("Canvas/DailyRewards"));

        Run("click PlayBtn", "click OnCWCSelected", "click SelectTeam:IND", "click PlayGame:5", "wait 5");
        Assert.Contains("ScoreText: IND : 10\n", Example.GameHost.Show());
        Assert.Equal(0, GameManager._obj.RewardedScore);
        // The reward's new best holds the bowling for its popup once; then a ball each 3.5 s.
        int balls = GameManager._obj.BALLS_FACED;
        Run("wait 7");
        Assert.Equal(balls + 2, GameManager._obj.BALLS_FACED);

        Example.GameHost.Server.DayOffset = 1;
        StartGame();
        Run("wait 1");
        Assert.Equal(Vector2.zero, Position("Canvas/DailyRewards"));
        Assert.Equal("COLLECTED", CollectText(1));
        Assert.True(Open(2));

        Run("click OnDailyRewardsBack", "net off", "click OnDailySpin");
        Assert.Equal(new Vector2(0, -1200), Position("Canvas/DailyRewards"));
        Assert.Empty(Engine.Reports);
    }

    [Fact]
    public void RewardDaysAboveFiveGiveFifty()
    {
        StartGame();
        Run(Register);
        for (int day = 1; day <= 6; day++)
        {
            Example.GameHost.Server.DayOffset = day - 1;
            StartGame();
            Run("wait 1", "click Day" + day + "/CollectBtn", "wait 0.1");
        }

        Assert.Equal(50, GameManager._obj.RewardedScore);
        Assert.True(Slot(6).activeSelf);
        Assert.False(Slot(5).activeSelf);
    }
}
