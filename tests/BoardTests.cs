/*
 * Drives the game through scripted player lines and checks what the result scene, the global
 * leaderboard, the career screen and the Play Games buttons show and store. Tests first seed the
 * server through Post to its PHP endpoints, signing scores with a SHA1 of the value followed by
 * the player's key. They then play a match, or set up a fake result, and read back the shown text,
 * anchored positions, PlayerPrefs and the server's own replies. Shown parses the host's text dump
 * of "path: text" lines, so a path suffix finds a label wherever it sits in the scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 19-22: the result scene and its boards, the global leaderboard, career, Play Games.</summary>
public class BoardTests : GameTest
{
    /// <summary>
    /// The last line the device logs when a button that needs the network is pressed while it is
    /// off; several tests compare against it.
    /// </summary>
    const string Toast = "toast: Check Your Internet Connection!";

    /// <summary>
    /// xUnit builds a new instance for every test, so each test starts from this seed.
    /// </summary>
    public BoardTests() => UnityEngine.Random.InitState(2); // the balls bowled, so the match plays alike each run

    // ---- helpers ---------------------------------------------------------------------------

    /// <summary>Runs the player's lines, then waits (at most 90 s) for the result scene, skipping the save-me screen.</summary>
    static void ToResult(params string[] lines)
    {
        // The lines run first, so the loop below only covers whatever time the match still needs.
        Run(lines);
        // Each turn either waits one second or presses skip on the save-me screen. At most 90
        // turns are taken, and the assert below fails if the result scene never came.
        for (int i = 0; i < 90 && Scene != "GameOverScene"; i++) Run(GameManager._obj.b_isSaveMeScreen ? "click OnSkipClicked" : "wait 1");
        // Gives the newly loaded result scene a second of frames, so its replies are shown before
        // the caller asserts.
        Run("wait 1");
        Assert.Equal("GameOverScene", Scene);
    }

    /// <summary>A one-wicket match: one tap as the first ball comes, then no tap (bowled).</summary>
    static void PlayCwc(bool replay = false) =>
        ToResult(replay ? "click Replay" : "click PlayBtn", replay ? "" : "click OnCWCSelected", "click SelectTeam:IND", "click PlayGame:1", "wait 4", "tapat 1.0");

    /// <summary>The result scene as a CWC or IPL match leaves GameManager.</summary>
    static void Result(string mode, string team, int score)
    {
        // No match is played: the mode, team and score are set on the GameManager singleton, and
        // the result scene is loaded directly so it reads them as a finished match.
        GameManager._obj.SelectedMode = mode;
        GameManager._obj.SELECTED_TEAM = team;
        GameManager._obj.GAME_SCORE = score;
        Engine.LoadScene("GameOverScene");
        Run("wait 1");
    }

    /// <summary>The text the player sees at the path that ends with path (null when none is shown).</summary>
    static string Shown(string path) => Example.GameHost.Show().Split('\n')
        .Where(l => l.Contains(": ")).Select(l => (path: l[..l.IndexOf(": ")], text: l[(l.IndexOf(": ") + 2)..]))
        .Where(l => ("/" + l.path).EndsWith("/" + path)).Select(l => l.text).FirstOrDefault();

    /// <summary>
    /// Screens are judged shown or hidden by where they are anchored. In these tests 0,0 means on
    /// screen and 2000 on x means moved off.
    /// </summary>
    static Vector2 Position(string name) => GameObject.Find(name).GetComponent<RectTransform>().anchoredPosition;

    /// <summary>
    /// Hashes the ASCII bytes of text followed by key and gives lower-case hex; Hash("90", key)
    /// covers "90" + key. ASCII encoding turns letters outside ASCII into '?'.
    /// </summary>
    static string Hash(string text, string key) => Convert.ToHexString(SHA1.HashData(Encoding.ASCII.GetBytes(text + key))).ToLowerInvariant();

    /// <summary>A player registered on the server (this device's uid is an earlier install): (dId, key).</summary>
    static (string dId, string key) ServerPlayer(string uid, string name)
    {
        // Registering with Device.DeviceId makes the server already know this device, so the
        // in-game registration later resolves to this dId, as the unregistered case asserts.
        var data = Post("register.php", new { uid, pName = name })["data"];
        return ((string)data["dId"], (string)data["key"]);
    }

    /// <summary>
    /// All values go as strings, daily as "1" or "0", and the hash signs only the score. The server
    /// must answer result true, or the seeding fails the test at once.
    /// </summary>
    static void ServerScore(string path, (string dId, string key) p, int level, int score, int balls, bool daily = false) =>
        Assert.True((bool)Post(path, new { dId = p.dId, score = score.ToString(), ball = balls.ToString(), level = level.ToString(), daily = daily ? "1" : "0", hash = Hash(score.ToString(), p.key) })["result"]);

    /// <summary>
    /// Asks for the board of one wicket count on behalf of the dId the game stored after
    /// registering.
    /// </summary>
    static JsonNode Board(int level) => Post("get_leaderboard.php", new { dId = PlayerPrefs.GetString("m_did"), level })["data"];

    /// <summary>The team board's slot that shows team's logo, and whether it is highlighted.</summary>
    static (string slot, bool highlighted) TeamSlot(string board, string team)
    {
        // Single requires exactly one slot with that team's logo: it throws on none or several.
        // Children without a Logo give null and so never match.
        var slot = Enumerable.Range(0, GameObject.Find(board).transform.childCount).Select(GameObject.Find(board).transform.GetChild)
            .Single(s => s.FindChild("Logo")?.GetComponent<Image>().sprite.texture.name == team);
        // A slot counts as highlighted when its first child shows the sprite named
        // YourScoreHighlight.
        return (slot.name, slot.GetChild(0).GetComponent<Image>().sprite.name == "YourScoreHighlight");
    }

    // ---- job 19: the result scene ------------------------------------------------------------

    [Theory]
    [InlineData("CWC")]
    [InlineData("IPL")]
    [InlineData("CHALLENGE")]
    [InlineData("KNOCKOUT")]
    [InlineData("unregistered")]
    public void ResultSceneSendsTheMatchAndFillsTheModesBoardFromTheReply(string mode)
    {
        StartGame();
        // What the server holds already: another player's team runs, or this device's earlier install.
        var earlier = ServerPlayer(Device.DeviceId, "ravi");
        // The other team's 500 runs are on the server before the match, so this team's lower score
        // must land in Slot2.
        if (mode == "CWC") Post("team_score.php", new { action = "send", score = 500, team = "AUS" });
        if (mode == "IPL") Post("ipl_team_score.php", new { action = "send", score = 500, team = "MI" });
        // Two wins for the earlier install. With the lost match played below, the board expects 2
        // wins and 1 loss.
        for (int i = 0; mode == "CHALLENGE" && i < 2; i++) Post("challenge_update_score.php", new { dId = earlier.dId, matchResult = "win", hash = Hash("win", earlier.key) });
        // Seeds 90 runs off 12 balls at level 0 for the earlier install, which stays the knockout
        // best asserted below.
        if (mode == "KNOCKOUT") ServerScore("knockout_update_score.php", earlier, 0, 90, 12);

        // Unregistered: offline at the intro, so the result scene registers the name (a letter outside ASCII in it).
        if (mode == "unregistered") Run("net off", "type rávi", "click ContinueGame", "wait 2");
        else Run(Register);
        Run("net on");
        switch (mode)
        {
            case "IPL": ToResult("click PlayBtn", "click OnIPLSelected", "click SelectTeam:RCB", "click PlayGame:1", "wait 4", "tapat 1.0"); break;
            case "CHALLENGE":
            // Challenge and unregistered play the same route: the wait lets the challenge match
            // end, and OkBtn dismisses its end popup.
            case "unregistered": ToResult("click PlayBtn", "click OnChallengeSelected", "wait 2", "click OnChallengePlay", "wait 60", "click OkBtn"); break;
            case "KNOCKOUT": ToResult("click PlayBtn", "click OnKnockoutSelected", "wait 1", "click OnInstructionContinue", "wait 4", "tapat 1.0", "wait 12", "click OkBtn"); break;
            default: PlayCwc(); break;
        }
        // Read after the match, because the team board, the popup and the server's boards must all
        // show this same value.
        int score = GameManager._obj.GAME_SCORE;
        var career = Post("get_personal_stats.php", new { dId = PlayerPrefs.GetString("m_did") });

        switch (mode)
        {
            case "CWC":
            case "IPL":
                string board = mode == "CWC" ? "CWCTeamBoard" : "IPLTeamBoard", team = mode == "CWC" ? "IND" : "RCB";
                // A score of zero would leave nothing to tell the two slots apart.
                Assert.True(score > 0);
                // Slot1 holds the seeded 500 and Slot2 this match, so the boards rank teams by
                // their totals, highest first.
                Assert.Equal(new[] { "500", score.ToString() }, new[] { Shown(board + "/Slot1/Score"), Shown(board + "/Slot2/Score") });
                Assert.Equal(("Slot2", true), TeamSlot(board, team));
                // The score popup sits at a fixed x offset to the right of the player's slot:
                // 127.5 on the CWC board and 103.5 on the IPL board.
                Assert.Equal(Position(board + "/Slot2").x + (mode == "CWC" ? 127.5f : 103.5f), Position(board + "/YourScorePopup").x);
                Assert.Equal(score.ToString(), Shown(board + "/YourScorePopup/YourScore"));
                // A team match is counted on the 1-wicket global board, both all time and daily.
                Assert.Equal(score.ToString(), (string)Board(1)["position"][0]["highscore"]);
                Assert.Equal(score.ToString(), (string)Board(1)["positionDaily"][0]["highscore"]);
                Assert.Equal("1", (string)career["data"]["statistics"][0]["totalmatches"]);
                break;
            case "CHALLENGE":
                // Rank 1, "You", 2 wins from the seeding, 1 loss from this match, no ties.
                Assert.Equal(new[] { "1", "You", "2", "1", "0" }, new[] { "Rank", "Name", "Win", "Lose", "Tie" }.Select(c => Shown("ChallengeBoard/Panel/YourRank/" + c + "/Text")));
                Assert.Equal("Ravi", Shown("ChallengeBoardStrip(Clone)/Name/Text"));
                // The stored totals take the server's counts, including the wins from the earlier
                // install.
                Assert.Equal((2, 1), (PlayerPrefs.GetInt("TOTAL_WINS"), PlayerPrefs.GetInt("TOTAL_LOSE")));
                Assert.Equal("1", (string)career["data"]["statistics"][0]["totalmatches"]);
                break;
            case "KNOCKOUT":
                // The seeded 90 off 12 stays the best, so it is also what the knockout_mode pref
                // keeps.
                Assert.Equal(new[] { "1", "You", "90", "12" }, new[] { "Rank", "Name", "Score", "Balls" }.Select(c => Shown("KnockoutBoard/Panel/YourRank/" + c + "/Text")));
                Assert.Equal(90, PlayerPrefs.GetInt("knockout_mode"));
                Assert.Equal("1", (string)career["data"]["statistics"][0]["totalmatches"]);
                break;
            case "unregistered":
                // The result scene registered the player, and the server matched this device to
                // the earlier install's dId.
                Assert.Equal(1, PlayerPrefs.GetInt("P_REGISTEREDUSER"));
                Assert.Equal(earlier.dId, PlayerPrefs.GetString("m_did"));
                Assert.Equal(new[] { "1", "You", "0", "1", "0" }, new[] { "Rank", "Name", "Win", "Lose", "Tie" }.Select(c => Shown("ChallengeBoard/Panel/YourRank/" + c + "/Text")));
                // The letter outside ASCII survives, and the first letter is shown in capitals.
                Assert.Equal("Rávi", Shown("ChallengeBoardStrip(Clone)/Name/Text"));
                Assert.Equal("1", (string)career["data"]["statistics"][0]["totalmatches"]);
                break;
        }
        // Engine.Reports collects exceptions, such as those thrown by button listeners, so an
        // empty list means no handler failed.
        Assert.Empty(Engine.Reports);
    }

    // ---- job 20: global leaderboard ----------------------------------------------------------

    [Fact]
    public void GlobalLeaderboardShowsTheRanksByWicketsDailyAndAllTime()
    {
        StartGame();
        // The name is longer than the strip shows; it is cut to 12 characters plus "..." below.
        var other = ServerPlayer("other-device", "arjun prakash menonkar");
        ServerScore("update_score.php", other, 3, 120, 30);
        // The same 120 off 30 goes to both the all-time and the daily 3-wicket board.
        ServerScore("update_score.php", other, 3, 120, 30, daily: true);
        // This device's earlier install made 75 off 20 at three wickets, on an earlier day.
        ServerScore("update_score.php", ServerPlayer(Device.DeviceId, "ravi"), 3, 75, 20);
        Run(Register);

        // The board opens on the 1-wicket board, where only this player has a row.
        Run("click ShowGlobalLeaderboard", "wait 1");
        Assert.Equal(Vector2.zero, Position("Leaderboard"));
        Assert.Equal("1", Shown("YouRank/Rank"));                     // the 1-wicket board: ravi's zero of today

        Run("click SetWicketWiseLeaderboard:3", "wait 1");              // daily
        // "Arjun Prakash Menonkar" is cut to its first 12 characters, "Arjun Prakas", with each
        // word capitalised.
        Assert.Equal(new[] { "1", "Arjun Prakas...", "120", "30" }, new[] { "Rank", "Name", "Score/Text", "Balls/Text" }.Select(c => Shown("Strip(Clone)/" + c)));
        // Today this player has only the zero sent at the intro, so the daily rank is 2 behind the
        // 120.
        Assert.Equal(new[] { "2", "You", "0" }, new[] { "Rank", "Name", "Score/Text" }.Select(c => Shown("YouRank/" + c)));

        Run("click SetTypeWiseLeaderBoard:1", "wait 1");                // all time
        // All time, the earlier install's 75 off 20 counts, still second behind 120.
        Assert.Equal(new[] { "2", "75", "20" }, new[] { "Rank", "Score/Text", "Balls/Text" }.Select(c => Shown("YouRank/" + c)));
        // Viewing the board copies the player's best on it into the local prefs for that wicket
        // count.
        Assert.Equal((75, 75f), (PlayerPrefs.GetInt("wickets_3"), PlayerPrefs.GetFloat("BEST_SCORE_3")));

        Run("click SetWicketWiseLeaderboard:10", "wait 1");
        // Nobody has played with 10 wickets, so the rank shows "-".
        Assert.Equal("-", Shown("YouRank/Rank"));
        Assert.Null(Shown("Strip(Clone)/Rank"));                       // no rows left from the 3-wicket board

        Run("click HideLeaderboard");
        Assert.Equal(2000f, Position("Leaderboard").x);
        // The back key hides the board just as HideLeaderboard does.
        Run("click ShowGlobalLeaderboard", "wait 1", "back");
        Assert.Equal(2000f, Position("Leaderboard").x);

        // The next day, even when the last one was in the year before, the intro sends the day's zeros again.
        Example.GameHost.Server.DayOffset = 1;
        // DateTime.ToString uses the current culture; a last date on 31 December of the year
        // before must still count as an earlier day.
        PlayerPrefs.SetString("LAST_DATE", new DateTime(DateTime.Now.Year - 1, 12, 31).ToString());
        StartGame();
        Run("wait 1");
        // Rank 1 on today's board shows the intro sent this player's zero for the new day.
        Assert.Equal("1", (string)Board(1)["positionDaily"][0]["rank"]);

        // Offline the board never opens: a toast appears instead and the board stays at 2000.
        Run("net off", "click ShowGlobalLeaderboard");
        Assert.Equal(Toast, Device.Lines.Last());
        Assert.Equal(2000f, Position("Leaderboard").x);
        Assert.Empty(Engine.Reports);
    }

    // ---- job 21: career ----------------------------------------------------------------------

    [Fact]
    public void CareerShowsTheSumsOfTheMatchesSent()
    {
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");   // a decimal comma; the server sends a point
        StartGame();
        Run(Register);
        Run("click ShowCareer", "wait 1");
        // Before any match is sent, the rank reads "Debut" and the counts read 0.
        Assert.Equal("Global Rank : Debut", Shown("StatsRecord/Player/Rank"));
        Assert.Equal("0", Shown("Batting/Matches/Value/Text"));
        Assert.Equal("0", Shown("Batting/StrikeRate/Value/Text"));
        Run("click HideLeaderboard");

        // What each match sent: runs, balls, outs, highest, hundreds, fifties, thirties, sixes, fours, caught, bowled.
        var sent = new List<int[]>();
        // The second match starts from the result scene's Replay button.
        for (int match = 0; match < 2; match++)
        {
            PlayCwc(replay: match == 1);
            var s = GameManager._obj._currentStats;
            sent.Add(new[] { s.s_totalRuns, s.s_ballFaced, s.s_totaloutcounter, s.s_highestindividualruns, s.s_totalhundreds, s.s_totalfifties,
                s.s_totalthirties, s.s_totalsixes, s.s_totalfours, s.s_catchout, s.s_bowledout });
            // The runs of the stats object are the same runs as the match score.
            Assert.Equal(GameManager._obj.GAME_SCORE, s.s_totalRuns);
        }
        // Every column is summed across the matches except the highest score, which takes the
        // larger one: highs of 12 and 7 give 12, not 19.
        int[] sum = Enumerable.Range(0, 11).Select(i => i == 3 ? sent.Max(m => m[3]) : sent.Sum(m => m[i])).ToArray();
        Run("click ShowCareer", "wait 1");

        Assert.Equal(Vector2.zero, Position("Leaderboard"));
        Assert.Equal("Name : Ravi", Shown("StatsRecord/Player/Name"));
        Assert.Equal("Global Rank : 1", Shown("StatsRecord/Player/Rank"));
        var rows = new[] { "Batting/Runs", "Batting/BallsFaced", "Batting/Outs", "Batting/HighestScore", "Milestones/Hundreds", "Milestones/Fifties",
            "Milestones/Thirties", "Milestones/Sixes", "Milestones/Fours", "Milestones/CaughtOut", "Milestones/BowledOut" };
        Assert.Equal(sum.Select(v => v.ToString()), rows.Select(r => Shown(r + "/Value/Text")));
        Assert.Equal("2", Shown("Batting/Matches/Value/Text"));
        // Runs per 100 balls in the current de-DE culture: 15 runs off 10 balls gives "150,00".
        // The screen must format the server's value with the device culture.
        Assert.Equal((sum[0] * 100.0 / sum[1]).ToString("0.00"), Shown("Batting/StrikeRate/Value/Text"));
        // Runs per out, formatted the same way; with one wicket a match, the two matches give two
        // outs.
        Assert.Equal(((double)sum[0] / sum[2]).ToString("0.00"), Shown("Batting/Average/Value/Text"));

        // RANKING, on the result scene's board, switches it from the career back to the fetched rows.
        Run("click HideLeaderboard", "click ShowGlobalLeaderboard", "wait 1", "click ShowCareer", "wait 1");
        // The career view hides the leaderboard's strips.
        Assert.Null(Shown("Strip(Clone)/Name"));
        Run("click Leaderboard/Buttons/ShowGameOver_LB");
        // The ranking button brings back the fetched rows, with this player's name on them.
        Assert.Equal("Ravi", Shown("Strip(Clone)/Name"));
        Assert.Null(Shown("StatsRecord/Player/Name"));
        Assert.Empty(Engine.Reports);
    }

    // ---- job 22: Play Games ------------------------------------------------------------------

    [Fact]
    public void PlayGamesScreensShowWhatWasReportedAndOfflineAToast()
    {
        StartGame();
        Run(Register);
        PlayCwc();

        Run("click ShowLeaderboard", "click ShowAchievements");
        // The leaderboard report carries the match score and comes second to last, just before the
        // achievements line.
        Assert.Equal("play games leaderboards: YOUR_LEADERBOARD_ID_1=" + GameManager._obj.GAME_SCORE, Device.Lines[^2]);
        Assert.StartsWith("play games achievements: ", Device.Lines[^1]);

        Run("net off", "click ShowLeaderboard", "click ShowAchievements");
        // Offline, each button gives its own toast and nothing is reported.
        Assert.Equal(new[] { Toast, Toast }, Device.Lines.TakeLast(2));
    }

    // ---- rules -------------------------------------------------------------------------------

    [Theory]
    [InlineData(12345, "12,345")]
    [InlineData(0, "0")]
    public void TeamBoardShowsThePlayersScoreWithThousandsAndZeroAsZero(int score, string shown)
    {
        StartGame();
        Run(Register);
        Result("CWC", "IND", score);
        // Scores are shown with thousands grouped, and a zero score still shows "0".
        Assert.Equal(shown, Shown("CWCTeamBoard/YourScorePopup/YourScore"));
        if (score > 0) Assert.Equal(shown, Shown("CWCTeamBoard/Slot1/Score"));   // IND's total: this score
    }

    [Fact]
    public void OfflineScoresAddUpAndAreClearedOnlyAfterAPostThatWorked()
    {
        StartGame();
        Run(Register);
        // A post that works: the server's IPL standings now hold RCB's 20.
        Result("IPL", "RCB", 20);
        Assert.Equal("20", Shown("IPLTeamBoard/Slot1/Score"));

        // Offline: the stored IPL standings, and the scores kept.
        Run("net off");
        Result("IPL", "RCB", 30);
        Result("IPL", "RCB", 40);
        // Offline, the board shows the standings stored from the last reply, still 20 rather than
        // the new scores.
        Assert.Equal("20", Shown("IPLTeamBoard/Slot1/Score"));
        Assert.Equal(("Slot1", true), TeamSlot("IPLTeamBoard", "RCB"));
        // 30 + 40: offline scores add up in the pref instead of replacing each other.
        Assert.Equal(70, PlayerPrefs.GetInt("IPL_SAVED_SCORE"));

        // Online, but the post fails: still kept, this match added.
        Run("net on");
        string url = Example.Kit.ServerUrl;
        // Port 1 on the loopback address refuses the connection, so the post fails even though the
        // device is online. The finally restores the real URL for the steps after it.
        Example.Kit.ServerUrl = "http://127.0.0.1:1/";
        try { Result("IPL", "RCB", 5); }
        finally { Example.Kit.ServerUrl = url; }
        // 70 + 5: a failed post keeps the stored total and adds this match to it.
        Assert.Equal(75, PlayerPrefs.GetInt("IPL_SAVED_SCORE"));

        Result("IPL", "RCB", 25);
        // 20 + 30 + 40 + 5 + 25 = 120: the stored scores went up with this match, and the pref was
        // cleared once the post worked.
        Assert.Equal("120", Shown("IPLTeamBoard/Slot1/Score"));
        Assert.Equal(0, PlayerPrefs.GetInt("IPL_SAVED_SCORE"));
    }
}
