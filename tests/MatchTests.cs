/*
 * Plays whole matches through the console host's text commands. Open registers a player, walks a
 * menu route and seeds Random just before the click that opens the match, so deliveries repeat.
 * NextBall and Play wait for each delivery by polling BALLS_FACED, then tap at an x that Aim picks
 * from the bowled ball's number. Assertions read GameManager._obj and the controllers' singletons,
 * UI texts found by path, PlayerPrefs, sound sources and the Device lines of achievement reports.
 * Each test starts from the engine and data folder that GameTest resets.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The match jobs (12-18, 29, stars), played through the console host's commands. Random is
/// seeded just before the match opens, so the deliveries and the struck balls' forces repeat; the
/// taps are chosen from the bowled ball's number, as a player watching the ball would.</summary>
public class MatchTests : GameTest
{
    /// <summary>
    /// These are the same steps as GameTest's Register plus KeepAvatar, without the 0.5 s wait,
    /// joined by | for Open to split.
    /// </summary>
    const string RegisterAndPickAvatar = "type ravi|click ContinueGame|wait 2|click AvatarOptionSelected|click Avatar3|click AvatarSelected|wait 1";
    /// <summary>
    /// Ends at "PlayGame:" so that callers append the wicket count, as in Cwc + "3".
    /// </summary>
    const string Cwc = "click PlayBtn|click OnCWCSelected|click SelectTeam:IND|click PlayGame:";

    // ---- helpers ---------------------------------------------------------------------------

    /// <summary>Starts the game, registers a player and follows the route's buttons, seeding
    /// Random just before the last click (the one that opens the match).</summary>
    void Open(string route, int seed)
    {
        StartGame();
        Run(RegisterAndPickAvatar.Split('|'));
        string[] clicks = route.Split('|');
        // Every click but the last runs before seeding, so the match's draws start from the seed
        // whatever the menus drew.
        Run(clicks.Take(clicks.Length - 1).ToArray());
        Random.InitState(seed);
        Run(clicks.Last());
    }

    /// <summary>Waits for the next delivery and returns its ball number (1-5).</summary>
    static int NextBall()
    {
        int faced = GameManager._obj.BALLS_FACED;
        // Polls in 0.05 s steps up to 300 times, about 15 s of game time, until BALLS_FACED grows.
        for (int i = 0; i < 300 && GameManager._obj.BALLS_FACED == faced; i++) Run("wait 0.05");
        Assert.True(GameManager._obj.BALLS_FACED > faced, "no ball was bowled");
        // BALL_NUMBER is read once the count has moved, so it belongs to the delivery just bowled.
        return GameManager._obj.BALL_NUMBER;
    }

    /// <summary>Where to tap for a shot on a ball number: S six, T three, W the two forces (1, 2 or
    /// 4 runs), N no tap (the ball reaches the stumps).</summary>
    static string Aim(char shot, int ball) => shot switch
    {
        'S' => ball == 1 ? "1" : "2",
        'T' => ball == 1 ? "0.4" : ball == 2 ? "1.3" : "1.2",
        'W' => ball == 1 ? "0" : ball == 2 ? "0.9" : "0.5",
        _ => null,
    };

    /// <summary>Plays one delivery: waits for it, taps (or not) and waits until the ball is done
    /// with, before the next one comes. Returns the ball number.</summary>
    static int Play(char shot)
    {
        int ball = NextBall();
        // Aim gives null for 'N' or any other letter, which means no tap.
        string x = Aim(shot, ball);
        if (x != null) Run("tapat " + x);
        // 2 s after a tap and 2.2 s without one, so that the outcome is settled before the next
        // NextBall starts counting.
        Run("wait " + (x != null ? "2" : "2.2"));
        return ball;
    }

    static void Play(string shots)
    {
        foreach (char shot in shots) Play(shot);
    }

    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    /// <summary>
    /// GameObject.Find returns only active objects, so false means the object is either missing or
    /// inactive.
    /// </summary>
    static bool Active(string name) => GameObject.Find(name) != null;

    /// <summary>
    /// Counts every report line of one achievement at 100, so a test can tell one report from a
    /// repeated one.
    /// </summary>
    static int Reports(string achievement) => Device.Lines.Count(l => l == $"play games achievement {achievement} 100");

    static string Ach(int index) => GameManager._obj.ACH_ID[index];

    static AudioSource Sound(int index) => SoundManager._obj.gameSFX[index];

    /// <summary>The filled stars of a StarController row (the others show the empty sprite).</summary>
    static int Stars(string path)
    {
        Transform row = GameObject.Find(path).transform;
        // A star counts as filled whenever its sprite is anything but EmptyStar.
        return Enumerable.Range(0, row.childCount).Count(i => row.GetChild(i).GetComponent<Image>().sprite.name != "EmptyStar");
    }

    /// <summary>
    /// Children 3, 4 and 5 of the popup hold the result line, the margin and its unit.
    /// </summary>
    static string Result(int child) => GameObject.Find("MatchFinishPopUp").transform.GetChild(child).GetComponent<Text>().text;

    // ---- jobs 12 and 13: team and wickets ---------------------------------------------------

    [Fact]
    public void CwcTeamAndWicketButtonsOpenTheTeamSceneWithItsBatsman()
    {
        Open("click PlayBtn|click OnCWCSelected|click SelectTeam:SA|click PlayGame:5", 1);

        Assert.Equal("SA", Scene);
        var batsmen = GameObject.Find("Player").transform;
        // Only the active children of Player are kept, so any second batsman shown would fail the
        // match.
        var shown = Enumerable.Range(0, batsmen.childCount).Select(batsmen.GetChild).Where(t => t.gameObject.activeSelf).Select(t => t.name);
        Assert.Equal(new[] { "Player_SA" }, shown);
        Assert.Equal("SA : 0", Text("ScoreText"));
        Assert.Equal("Wickets Left : 5", Text("WicketsLeftText"));
        Assert.Empty(Engine.Reports);
    }

    [Theory]
    [InlineData(1, true)]
    [InlineData(0, false)]
    public void IplTeamSceneSoundsTheHornAfterTheCountdownWhenItIsOn(int horn, bool heard)
    {
        Open("click PlayBtn|click OnIPLSelected|click SelectTeam:RCB|click PlayGame:3", 1);
        // Set after opening, while the countdown still runs: 2.9 s in, the horn is silent, and 3.1
        // s in it plays only when IPL_Horn is 1.
        PlayerPrefs.SetInt("IPL_Horn", horn);

        Assert.Equal("RCB", Scene);
        Assert.True(Active("Player/Player_RCB"));
        Assert.Equal("RCB : 0", Text("ScoreText"));
        Assert.Equal("Wickets Left : 3", Text("WicketsLeftText"));
        Run("wait 2.9");
        Assert.False(Sound(10).isPlaying);
        Run("wait 0.2");
        Assert.Equal(heard, Sound(10).isPlaying);
    }

    // ---- job 14: batting ---------------------------------------------------------------------

    [Fact]
    public void BattingScoresByTheZoneBowledAndCaughtCostWicketsAndTheLastEndsTheGame()
    {
        Open(Cwc + "3", 4);
        Run("wait 5.5");
        // 5.5 s in and still nothing bowled: the countdown holds the first delivery.
        Assert.Equal(0, GameManager._obj.BALLS_FACED);

        // A six opens the new-best popup once, and the bowling waits for it.
        int ball = NextBall();
        float first = Time.time;
        Run("tapat " + Aim('S', ball), "wait 1.5");
        Assert.Equal("IND : 6", Text("ScoreText"));
        Assert.Equal("Best : 6", Text("BestScoreText"));
        // wickets_3 keeps the best score of 3-wicket matches.
        Assert.Equal(6, PlayerPrefs.GetInt("wickets_3"));
        Assert.True(Active("HighScore_popup"));
        NextBall();
        Assert.InRange(Time.time - first, 5.0f, 5.5f);
        float second = Time.time;
        Run("tapat " + Aim('S', GameManager._obj.BALL_NUMBER), "wait 1.5");
        Assert.Equal("IND : 12", Text("ScoreText"));
        // The second six is no new best popup, since the best is already being raised within this
        // match.
        Assert.False(Active("HighScore_popup"));

        // No tap: the ball reaches the stumps, 3.5 s after the last one.
        NextBall();
        Assert.InRange(Time.time - second, 3.45f, 3.55f);
        Run("wait 2");
        Assert.Equal("Wickets Left : 2", Text("WicketsLeftText"));
        Assert.Equal("Balls : 3", Text("BallsText"));
        Assert.Equal(1, GameManager._obj._currentStats.s_bowledout);

        // A struck ball that meets the hand is caught.
        Play("S");
        Play("S");
        Assert.Equal("IND : 18", Text("ScoreText"));
        Assert.Equal("Wickets Left : 1", Text("WicketsLeftText"));
        Assert.Equal(1, GameManager._obj._currentStats.s_catchout);

        // The last wicket: the save-me screen shows and the match waits on it.
        NextBall();
        Run("wait 1.5");
        Assert.Equal("Wickets Left : 0", Text("WicketsLeftText"));
        Assert.True(Active("SaveMeScreen"));
        // 3 s later the scene and score are unchanged, because the match waits on the save-me
        // screen.
        Run("wait 3");
        Assert.Equal("IND", Scene);
        Assert.Equal(18, GameManager._obj.GAME_SCORE);
        Assert.Empty(Engine.Reports);
    }

    [Fact]
    public void SixSixesInARowReportBothHatTricksAndGiveAFreeHitOnWhichTheWicketDoesNotCount()
    {
        Open(Cwc + "1", 1);
        Play("SSS");
        // Three sixes report Ach(2) once. Three more report Ach(3) and leave Ach(2) at one report.
        Assert.Equal(1, Reports(Ach(2)));
        Assert.Equal(0, Reports(Ach(3)));
        Play("SSS");
        Assert.Equal("IND : 36", Text("ScoreText"));
        Assert.Equal(1, Reports(Ach(2)));
        Assert.Equal(1, Reports(Ach(3)));
        Assert.True(GameManager._obj._freeHitShot);
        // The third argument is a precision of one decimal place for the message's y.
        Assert.Equal(14, GameObject.Find("FreeHitMessage").GetComponent<RectTransform>().anchoredPosition.y, 1);

        // The free hit reaches the stumps: no wicket. The next one is out and ends the game.
        Play("N");
        // With one wicket, a wicket on the free hit would have ended the game. It stays at 1, and
        // the free hit is used up.
        Assert.Equal("Wickets Left : 1", Text("WicketsLeftText"));
        Assert.False(GameManager._obj._freeHitShot);
        Play("N");
        Assert.Equal("Wickets Left : 0", Text("WicketsLeftText"));
        Assert.True(Active("SaveMeScreen"));
    }

    [Fact]
    public void ThreeFoursInARowReportTheHatTrickOfFours()
    {
        Open(Cwc + "10", 26);
        // Under seed 26 the first six W shots, scoring 1, 2 or 4 each, never make three fours in a
        // row. The seventh scores 4 and does.
        Play("WWWWWW");
        Assert.Equal(0, Reports(Ach(0)));
        int before = GameManager._obj.GAME_SCORE;
        Play("W");
        Assert.Equal(before + 4, GameManager._obj.GAME_SCORE);
        Assert.Equal(1, Reports(Ach(0)));
    }

    [Fact]
    public void ALongInningsReportsTheScoreTiersAndTwentyFiveSixesWithTheMilestoneSoundInEachFiftyBand()
    {
        Open(Cwc + "10", 11);
        var milestones = new List<int>();
        for (int i = 1; i <= 27; i++)
        {
            Play('S');
            // Sound 6 is stopped after each check, so a later ball sees it playing only if that
            // ball started it.
            if (Sound(6).isPlaying) milestones.Add(GameManager._obj.GAME_SCORE);
            // Ach(9) shows up on the ball that first takes the score past 99, and never before it.
            Assert.Equal(GameManager._obj.GAME_SCORE > 99, Reports(Ach(9)) > 0);   // 100 in the game, on the ball that makes it
            Sound(6).Stop();
        }
        // The first six is a new best (the popup's sound); then each new 50-run band. Two balls
        // were caught, the first on a free hit.
        Assert.Equal(new[] { 6, 54, 102, 150 }, milestones);
        Assert.Equal(1, GameManager._obj._currentStats.s_catchout);
        Assert.Equal("Wickets Left : 9", Text("WicketsLeftText"));
        Assert.Equal(25, GameManager._obj.TOTAL_SIX_COUNT);
        Assert.Equal(1, Reports(Ach(8)));
        Assert.True(Reports(Ach(4)) > 0);   // a batsman's 50
        Assert.True(Reports(Ach(5)) > 0);   // a batsman's 100
        Assert.Equal(0, Reports(Ach(10)));
    }

    // ---- job 15: pause and resume ------------------------------------------------------------

    [Fact]
    public void PauseButtonBackKeyAndLeavingTheScreenPauseAndResumeTheMatch()
    {
        Open(Cwc + "1", 1);
        NextBall();
        Run("click pauseBtn");
        Assert.True(Active("PauseScreen") && Active("SoundOnOff"));
        // The pause takes hold after a delay: time scale is still 1 at the click and 0 by 0.3 s.
        Assert.Equal(1f, Time.timeScale);
        Run("wait 0.3");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0f, GameObject.Find("PauseMenu").transform.position.x, 2);
        // The last scene object with a BallMoveController is the ball in flight.
        var ball = Engine.SceneObjects.Last(o => o.GetComponent<BallMoveController>() != null);
        float x = ball.transform.position.x;
        // While paused, a tap and 10 s change nothing: the ball stays put and no wicket falls.
        Run("tap", "wait 10");
        Assert.Equal(x, ball.transform.position.x);
        Assert.Equal(1, GameManager._obj.BALLS_FACED);
        Assert.Equal("Wickets Left : 1", Text("WicketsLeftText"));

        Run("click ResumeGame");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Active("PauseScreen") || Active("SoundOnOff"));
        Run("wait 0.1");
        // After resuming, the ball moves on toward lower x.
        Assert.True(ball.transform.position.x < x);

        Run("back", "wait 0.3");
        Assert.True(Active("PauseScreen"));
        Assert.Equal(0f, Time.timeScale);
        Run("back");
        Assert.False(Active("PauseScreen"));
        Assert.Equal(1f, Time.timeScale);
        // The second back resumes inside the 0.25 s pause delay, and the pending pause must not
        // take hold afterwards.
        Run("back", "back", "wait 0.5");   // a resume within the pause's 0.25 s
        Assert.Equal(1f, Time.timeScale);

        // Going to the background and back leaves the match paused.
        Run("background", "wait 0.3", "foreground");
        Assert.True(Active("PauseScreen"));
        Assert.Equal(0f, Time.timeScale);
    }

    /// <summary>
    /// Each row gives a route, a command to run after it and whether going to the background should
    /// pause. The empty command stands for no step.
    /// </summary>
    public static IEnumerable<object[]> ScreensThatStayOnInTheBackground()
    {
        yield return new object[] { "click PlayBtn|click OnChallengeSelected", "", false };
        yield return new object[] { "click PlayBtn|click OnKnockoutSelected", "", false };
        yield return new object[] { "click PlayBtn|click OnPracticeSelected", "", false };
        yield return new object[] { "click PlayBtn|click OnPracticeSelected", "click OnInstructionContinue", true };
    }

    [Theory]
    [MemberData(nameof(ScreensThatStayOnInTheBackground))]
    public void LeavingTheScreenPausesOnlyWhereTheControllerAllows(string route, string then, bool pauses)
    {
        Open(route, 1);
        Run("wait 1", then, "wait 1", "background", "wait 0.3", "foreground");
        Assert.Equal(pauses, GameManager._obj.b_isGamePaused);
        Assert.Equal(pauses, Active("PauseScreen"));
        Assert.Equal(pauses ? 0f : 1f, Time.timeScale);
    }

    // ---- job 16: challenge ---------------------------------------------------------------------

    [Fact]
    public void ChallengeShowsTheTargetPlaysOnPlayAndAWinIsCountedReportedAndLeadsToTheResult()
    {
        // Session 1 with seed 1 draws 11 runs, 6 balls and 2 wickets. That fits tier 1: 6 balls is
        // in 5 to 9, and 11 is within [ceil(6 × 1.8), 6 × 2] = [11, 12].
        Open("click PlayBtn|click OnChallengeSelected", 1);
        var gm = GameManager._obj;
        Assert.Equal(1, PlayerPrefs.GetInt("TotalSessions"));
        Run("wait 1");
        Assert.Equal(gm.numberOfRunsLeft.ToString(), Text("TargetScreen/TargetPanel/Runs"));
        Assert.Equal("BALLS AVAILABLE : " + gm.numberOfBallsLeft, Text("BallsAvailable/Text"));
        Assert.Equal("WICKETS AVAILABLE : " + gm.numberOfWicketsLeft, Text("WicketsAvailable/Text"));
        Assert.Equal((11, 6, 2), (gm.numberOfRunsLeft, gm.numberOfBallsLeft, gm.numberOfWicketsLeft));
        Assert.Equal(new Vector2(1, 1), (Vector2)GameObject.Find("TargetScreen").transform.localScale);
        // 8 s on the target screen bowls nothing: play waits for OnChallengePlay.
        Run("wait 8");
        Assert.Equal(0, gm.BALLS_FACED);

        Run("click OnChallengePlay");
        Play("SS");
        Run("wait 1.5");
        // Two sixes make 12, above 11, with both wickets standing, hence a win by 2 wickets.
        Assert.Equal(("YOU WON BY", "2", "WICKETS"), (Result(3), Result(4), Result(5)));
        Assert.Equal(12, gm._currentStats.s_highestindividualruns);   // the batter not out
        Assert.Equal(1, PlayerPrefs.GetInt("TOTAL_WINS"));
        Assert.Equal("win", gm.challengeStatus);
        Assert.Equal(1, Reports(Ach(15)));   // the first win: "1st Win"
        Assert.True(Active("MatchFinishPopUp/OkBtn"));
        // Online, the popup offers only OK. The offline test below shows Menu and Replay instead.
        Assert.False(Active("MatchFinishPopUp/MenuBtn") || Active("MatchFinishPopUp/ReplayBtn"));
        Assert.Equal(new Vector2(1, 1), (Vector2)GameObject.Find("MatchFinishPopUp").transform.localScale);
        Run("click OkBtn", "wait 0.1");
        Assert.Equal("GameOverScene", Scene);
    }

    [Theory]
    [InlineData(11, "SSNN", 12, "MATCH TIE", "Match is Tie!", "", "TOTAL_TIE")]    // target 13, both wickets down
    [InlineData(9, "SSNN", 12, "YOU LOST BY", "1", "RUNS", "TOTAL_LOSE")]          // target 14
    [InlineData(18, "WWWWW", 9, "MATCH TIE", "Match is Tie!", "", "TOTAL_TIE")]    // target 10, the 5 balls bowled
    [InlineData(14, "WWWWW", 6, "YOU LOST BY", "3", "RUNS", "TOTAL_LOSE")]         // target 10, one caught
    public void ChallengeEndsOnWicketsOrBallsATieOneRunShortAndALossByTargetMinusScoreMinusOne(
        int seed, string shots, int score, string result, string margin, string unit, string counted)
    {
        Open("click PlayBtn|click OnChallengeSelected", seed);
        // Going offline before play makes the popup offer Menu and Replay.
        Run("net off", "click OnChallengePlay");
        Play(shots);
        Assert.True(PlayerControllerChallenge._obj.isMatchFinished);
        Assert.Equal(score, GameManager._obj.GAME_SCORE);
        Assert.Equal((result, margin, unit), (Result(3), Result(4), Result(5)));
        Assert.Equal(1, PlayerPrefs.GetInt(counted));
        Assert.Equal(0, PlayerPrefs.GetInt("TOTAL_WINS"));
        Assert.Equal(0, Reports(Ach(15)));

        // Offline: Menu and Replay instead of OK.
        Assert.False(Active("MatchFinishPopUp/OkBtn"));
        Assert.True(Active("MatchFinishPopUp/ReplayBtn"));
        Run("click MenuBtn", "wait 0.1");
        Assert.Equal("IntroScene", Scene);
    }

    // ---- job 17: knockout -----------------------------------------------------------------------

    [Theory]
    [InlineData("on", "GameOverScene")]
    [InlineData("off", "IntroScene")]
    public void KnockoutEndsOnOneWicketWithTheScoreTheBestAndTheStampThenOk(string net, string next)
    {
        Open("click PlayBtn|click OnKnockoutSelected", 1);
        // The net state decides where OK leads: GameOverScene when on, IntroScene when off.
        Run("net " + net, "wait 5");
        // After 5 s the instructions are still shown at full scale and nothing has been bowled.
        Assert.Equal(new Vector2(1, 1), (Vector2)GameObject.Find("InstructionScreen").transform.localScale);
        Assert.Equal(0, GameManager._obj.BALLS_FACED);

        Run("click OnInstructionContinue", "click pauseBtn", "click ResumeGame", "wait 0.5");   // a resume within the pause's 0.25 s
        Assert.Equal(1f, Time.timeScale);
        // A six and then a bowled ball: the one wicket ends the knockout at 6 runs.
        Play("SN");
        Assert.Equal("RUNS : 6", Text("ScoreText"));
        Assert.Equal("Wickets Left : 0", Text("WicketsLeftText"));
        Run("wait 2");
        Assert.Equal("6", Text("ScoreScreen/ScorePanel/Score"));
        Assert.Equal("BEST : 6", Text("ScoreScreen/ScorePanel/Best"));
        // knockout_mode keeps the best knockout score, which is why the new-highscore stamp shows.
        Assert.Equal(6, PlayerPrefs.GetInt("knockout_mode"));
        Assert.True(Active("ScoreScreen/newHighscoreStamp") && Active("ScoreScreen/OkBtn"));
        Assert.False(Active("ScoreScreen/MenuBtn") || Active("ScoreScreen/ReplayBtn"));
        Run("click OkBtn", "wait 0.1");
        Assert.Equal(next, Scene);
    }

    // ---- job 18: practice -----------------------------------------------------------------------

    [Fact]
    public void PracticeBatsOnAfterTheInstructionsAddsTheRunsKeepsTheBestAndNeverEnds()
    {
        Open("click PlayBtn|click OnPracticeSelected", 1);
        Run("wait 5");
        Assert.Equal(0, GameManager._obj.BALLS_FACED);
        Run("click OnInstructionContinue");
        // Two balls bowled on the stumps end nothing, and the two sixes add up to 12.
        Play("SNNS");
        Assert.Equal("RUNS : 12", Text("ScoreText"));
        Assert.Equal("Best : 12", Text("BestScoreText"));
        Assert.Equal(12, PlayerPrefs.GetInt("practice_mode"));
        Play("N");
        // A fifth ball still leaves the practice scene open, with the ball count at 5.
        Assert.Equal("PracticeModePlay", Scene);
        Assert.Equal("Balls : 5", Text("BallsText"));
    }

    // ---- job 29: save me ------------------------------------------------------------------------

    [Fact]
    public void SaveMeAfterTheLastWicketGivesOneBackAndBowlsAgain()
    {
        Open(Cwc + "1", 1);
        // No tap, so the one wicket falls and the save-me screen shows.
        NextBall();
        Run("wait 1.5");
        Assert.Equal("Wickets Left : 0", Text("WicketsLeftText"));
        // Saving gives the wicket back, and the match goes on bowling in the same scene.
        Run("click OnSaveMe:1");
        Assert.False(Active("SaveMeScreen"));
        Assert.Equal("Wickets Left : 1", Text("WicketsLeftText"));
        Play("S");
        Assert.Equal("IND", Scene);
        Assert.Equal(2, GameManager._obj.BALLS_FACED);
        Assert.Equal("IND : 6", Text("ScoreText"));
        Assert.Equal("Wickets Left : 1", Text("WicketsLeftText"));

        // The next ending goes on to the result two seconds later.
        NextBall();
        Run("wait 1.5");
        Assert.Equal("Wickets Left : 0", Text("WicketsLeftText"));
        // A second ending shows no save-me screen and moves to the result 2 s later.
        Assert.False(Active("SaveMeScreen"));
        Run("wait 2");
        Assert.Equal("GameOverScene", Scene);
    }

    // ---- stars (job 28) ---------------------------------------------------------------------------

    [Fact]
    public void StarsShowThisMatchsScoreOnTheResultAndTheBestPerWicketCountInMatchSelection()
    {
        Open(Cwc + "1", 1);
        // Five sixes make 30 runs before the last ball takes the one wicket.
        Play("SSSSSN");
        Run("click OnSkipClicked", "wait 1.5");
        Assert.Equal("GameOverScene", Scene);
        Assert.Equal(2, Stars("Result/Stars"));   // 30 runs: 25 <= 30 < 50
        Run("click MainMenu", "wait 1", "click PlayBtn", "click OnCWCSelected", "click SelectTeam:IND");
        // The 1-wicket row shows this match's 2 stars. The 3- and 5-wicket rows show 0, as neither
        // has been played.
        Assert.Equal(new[] { 2, 0, 0 }, new[] { "PlayGame:1/Stars", "PlayGame:3/Stars", "PlayGame:5/Stars" }.Select(Stars));
    }

    /// <summary>
    /// The rows bracket the thresholds: for 3 wickets, 74 gives 1 star and 75 gives 2; for 5
    /// wickets, 1049 gives 4 and 1050 gives 5.
    /// </summary>
    [Theory]
    [InlineData(0, 74, 1050, 0, 1, 5)]
    [InlineData(9, 75, 1049, 1, 2, 4)]
    [InlineData(150, 449, 50, 5, 4, 1)]
    public void MatchSelectionStarsFollowTheThresholdsOfEachWicketCount(int best1, int best3, int best5, int stars1, int stars3, int stars5)
    {
        StartGame();
        Run(RegisterAndPickAvatar.Split('|'));
        // The bests are set after registration and before match selection opens, which builds its
        // stars from them.
        PlayerPrefs.SetInt("wickets_1", best1);
        PlayerPrefs.SetInt("wickets_3", best3);
        PlayerPrefs.SetInt("wickets_5", best5);
        Run("click PlayBtn", "click OnCWCSelected", "click SelectTeam:IND");
        Assert.Equal(new[] { stars1, stars3, stars5 }, new[] { "PlayGame:1/Stars", "PlayGame:3/Stars", "PlayGame:5/Stars" }.Select(Stars));
    }

    // ---- rules ----------------------------------------------------------------------------------------

    /// <summary>The bowled ball steps 0.231 a frame; the x read at the tap is the first one at or below
    /// tapat's X. Each window is (lowest two, highest six]: 1: (-0.8, 1.3], 2: (0.4, 2.3], 3-5: (-0.15, 2.25].</summary>
    [Theory]
    [InlineData(14, 1, "1.3", 6)]      // x 1.298
    [InlineData(14, 1, "1.53", -1)]    // x 1.529: bowled
    [InlineData(16, 1, "-0.78", 0)]    // x -0.781: a two force
    [InlineData(16, 1, "-1", -1)]      // x -1.012
    [InlineData(1, 2, "2.3", 6)]       // x 2.222
    [InlineData(1, 2, "2.5", -1)]      // x 2.453
    [InlineData(3, 2, "0.61", 0)]      // x 0.605
    [InlineData(3, 2, "0.38", -1)]     // x 0.374
    [InlineData(11, 3, "2.25", 6)]     // x 2.222
    [InlineData(9, 3, "2.5", -1)]      // x 2.453
    [InlineData(11, 3, "-0.08", 0)]    // x -0.088
    [InlineData(9, 3, "-0.3", -1)]     // x -0.319
    [InlineData(11, 3, "1.1", 3)]      // x 1.067: three, (1.05, 1.45]
    public void ATapScoresOnlyInsideTheBallsWindow(int seed, int ballNumber, string x, int runs)
    {
        // Ten wickets keep the match going whatever the tap. The seed fixes which ball number
        // comes first, and this line asserts it.
        Open(Cwc + "10", seed);
        Assert.Equal(ballNumber, NextBall());
        Run("tapat " + x, "wait 2");
        int scored = GameManager._obj.GAME_SCORE;
        // A negative expected runs value means the ball reaches the stumps: no score and one
        // bowled.
        if (runs < 0)
        {
            Assert.Equal(0, scored);
            Assert.Equal(1, GameManager._obj._currentStats.s_bowledout);
        }
        else
        {
            // Inside a window, no wicket of either kind may fall. An expected 0 means a two-force
            // hit, which scores 1, 2 or 4.
            Assert.Equal(0, GameManager._obj._currentStats.s_bowledout + GameManager._obj._currentStats.s_catchout);
            if (runs == 0) Assert.Contains(scored, new[] { 1, 2, 4 });
            else Assert.Equal(runs, scored);
        }
    }

    [Theory]
    [InlineData(5, 30, 0, 0, 1)]
    [InlineData(9, 54, 0, 1, 0)]
    [InlineData(17, 102, 1, 0, 0)]
    public void AnInningsCountsInItsHighestBandOf100_50_30(int sixes, int runs, int hundreds, int fifties, int thirties)
    {
        Open(Cwc + "1", 15);
        // The closing N is bowled, ending the innings of the match's single wicket.
        Play(new string('S', sixes) + "N");
        var stats = GameManager._obj._currentStats;
        Assert.Equal(runs, GameManager._obj.s_highestIndividualScoreContainer.Single());
        // Only the highest band counts: 102 is one hundred, with no fifty or thirty counted
        // alongside it.
        Assert.Equal((hundreds, fifties, thirties), (stats.s_totalhundreds, stats.s_totalfifties, stats.s_totalthirties));
    }

    [Fact]
    public void ADotBallCancelsTheRunOfSixesTowardTheFreeHit()
    {
        Open(Cwc + "3", 1);
        Play("SS");
        Assert.Equal(2, PlayerController._obj.FREE_HIT_SIX_COUNT);
        // Each six in the run toward the free hit puts "6" into the next ball slot.
        Assert.Equal(new[] { "6", "6", "", "", "", "" }, Enumerable.Range(1, 6).Select(i => Text($"BallContainer/Ball{i}/Count")));
        Play("N");
        // A ball left to hit the stumps resets the count to 0 and clears every slot, so the next
        // six starts again from 1.
        Assert.Equal(0, PlayerController._obj.FREE_HIT_SIX_COUNT);
        Assert.All(Enumerable.Range(1, 6), i => Assert.Equal("", Text($"BallContainer/Ball{i}/Count")));
        Play("S");
        Assert.Equal(1, PlayerController._obj.FREE_HIT_SIX_COUNT);
    }
}
