// The match scenes: the 14 CWC and 8 IPL team scenes (PlayerController), ChallengeModePlay,
// KnockoutModePlay and PracticeModePlay. Batting runs only through the physics stand-in:
//
// Layout (world units; the camera shows x -8.89..8.89, y -5..5):
// - Bowled ball (kinematic, box 0.2): from (11, -0.5), -0.231 in x a frame, bouncing once below
//   y -3.73. Its first x at or below -4.015 is -4.246 (frame 66; float sums keep frame 65 just
//   above), at y -3.16/-3.02/-2.79/-2.95/-2.81 for ball numbers 1-5: there a struck ball turns
//   into the bat ball. Unstruck, it meets the Stumps (-5.5, -2.8; box 0.6 x 1.6) at frames 71-73.
// - Bat ball (mass 0.5, gravity scale 2.4, box 0.15): AddForce (1000, Fy) gives v = (40, 0.04 Fy),
//   0.8 in x a physics step; it reaches the zones at x 19.75 after 30 steps (0.6 s), 1.72 s after
//   the throw, so a six scores before PlayerController's CheckForDotBall (2 s) resets the streak.
// - Zones (children of Runs_container, which the controllers move to x 7.77), one column
//   x 19.75..23.75: One y -12..-4.95, Two ..-2.08, Four ..-0.52, Three ..3.45, Six ..16. Arrivals:
//   six forces y 3.98..11.07, three forces -0.34..2.91, two forces 0-80 -7.54..-5.25 (One),
//   120-200 -4.66..-2.37 (Two), 240-270 -1.78..-0.69 (Four), each at least 0.095 clear of an edge.
//   The column must be that far out: three and two forces differ in slope by only 0.03 while y0
//   differs by 0.38 between ball numbers, so they part only after 12.7 units of flight.
// - Catching hand (box 1 x 1, wider than a ball step) tweened between (5.89, 4) and (6.39, -3.5),
//   where struck balls pass at y -4.0..4.3; a tap stops it (TweenHand), and a ball meeting it is out.
// Zones, stumps and hand have no rigidbody, so their overlaps with each other send nothing.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>The parts that every match scene shares; each controller binds its own subset.</summary>
        sealed class Match
        {
            public Camera cam;
            public GameObject canvas, player, hand, bowl, bat, runsNew, runsText;
            public GameObject score, balls, best, wickets, pause, sound, highScore, countDown, split;
            public Animator crowd, four, six, outAnim;
            public ButtonHandler bh;
        }

        static readonly string[] PlayerSkins = { "IND", "PAK", "AUS", "ENG", "NZ", "SA", "SL", "WI", "BAN", "IRE", "ZIM", "AFG", "SCO", "UAE" };

        static void TeamMatch(string team)
        {
            bool cwc = CwcTeams.Contains(team);
            var m = BuildMatch(cwc ? null : "Player_" + team, true);
            // PlayerSelection turns on the CWC team's batsman (players[] in its team order).
            if (cwc)
            {
                var skins = PlayerSkins.Select(t => Kit.Obj("Player_" + t, m.player, active: false)).ToArray();
                Kit.Add<PlayerSelection>(m.player, ps => ps.players = skins);
            }
            var c = m.canvas;
            m.score = Kit.Txt("ScoreText", c, team + " : 0", -520, 320).gameObject;
            m.balls = Kit.Txt("BallsText", c, "Balls : 0", -520, 280).gameObject;
            m.best = Kit.Txt("BestScoreText", c, "Best : 0", -520, 240).gameObject;
            m.wickets = Kit.Txt("WicketsLeftText", c, "Wickets Left : 0", -520, 200).gameObject;

            var freeHit = Kit.UI("FreeHitCounter", c, 0, -100);
            var container = Kit.UI("BallContainer", freeHit);
            for (int i = 1; i <= 6; i++) Kit.Txt("Count", Kit.Img("Ball" + i, container, -125 + 50 * (i - 1)).gameObject);
            var message = Kit.Img("FreeHitMessage", c, 0, -200).gameObject;
            foreach (string word in new[] { "THIS", "BALL", "IS", "A", "FREE HIT" }) Kit.Txt(word.Replace(' ', '_'), message, word);
            var prize = Kit.Img("DailyPrizeRuns", c, 65, -50).gameObject;
            Kit.Txt("Runs", prize);

            var saveMe = Kit.UI("SaveMeScreen", c, active: false);
            Kit.Txt("Title", saveMe, "SAVE ME");

            Kit.Add<PlayerController>(m.player, pc =>
            {
                pc.CrowdAnimation = m.crowd; pc.FourAnimation = m.four; pc.SixAnimation = m.six; pc.OutAnimation = m.outAnim;
                pc.wicket_text = m.wickets.GetComponent<Text>();
                pc.saveMeButtons = new[] { Kit.Btn("OnSaveMe:1", saveMe, () => pc.OnSaveMe(1), 0, -60).gameObject };
                Kit.Btn("OnSkipClicked", saveMe, m.bh.OnSkipClicked, 0, -140);
                pc.SaveMeScreen = saveMe;
                pc._cam = m.cam;
                pc.ballObject_Bowl = new[] { m.bowl };
                pc.ballObject_Bat = m.bat;
                pc.scoreText = m.score; pc.ballsText = m.balls; pc.bestScoreText = m.best; pc.wicketsLeftText = m.wickets;
                pc.HighScore_popup = m.highScore;
                pc.pauseScreen = m.pause;
                pc.SoundHandler = m.sound;
                pc.RunsText = m.runsText;
                pc.Runs_container_new = m.runsNew;
                pc.CatchingHand = m.hand;
                pc.CountDownObj = m.countDown;
                pc.SplitCountDown = m.split;
                pc._FreeHitBallImages = new List<Sprite> { Kit.Art("FreeHitBall"), Kit.Art("FreeHitBall_Six") };
                pc._FreeHitCounter = freeHit;
                pc._FreeHitMessage = message;
                pc._DailyPrizeRuns = prize;
            });
        }

        static void ChallengeModePlay()
        {
            var m = BuildMatch("Player_Challenge", true);
            var c = m.canvas;
            m.score = Kit.Txt("ScoreText", c, "RUNS : 0", -520, 320).gameObject;
            var required = Kit.Txt("RequiredRunsText", c, "Required Runs : 0", -520, 280).gameObject;
            m.balls = Kit.Txt("BallsLeftText", c, "Balls Left : 0", -520, 240).gameObject;
            m.wickets = Kit.Txt("WicketsLeftText", c, "Wickets Left : 0", -520, 200).gameObject;

            // ShowTarget reads GetChild(1).GetChild(1), GetChild(1).GetChild(2).GetChild(0) and
            // GetChild(1).GetChild(3).GetChild(0); it scales the screen up from 0.
            var target = Kit.UI("TargetScreen", c);
            target.transform.localScale = Vector3.zero;
            Kit.Img("Background", target);
            var panel = Kit.UI("TargetPanel", target);
            Kit.Txt("Title", panel, "TARGET", 0, 120);
            Kit.Txt("Runs", panel, "", 0, 60);
            Kit.Txt("Text", Kit.Img("BallsAvailable", panel, 0, 0).gameObject);
            Kit.Txt("Text", Kit.Img("WicketsAvailable", panel, 0, -50).gameObject);
            Kit.Btn("OnChallengePlay", target, m.bh.OnChallengePlay, 0, -150);
            Kit.Btn("ModeSelectionFromGamePlay", target, m.bh.ModeSelectionFromGamePlay, -250, -150);

            // Buttons by name (FindChild) and result texts at GetChild(3), (4), (5).
            var finish = Kit.UI("MatchFinishPopUp", c);
            Kit.Btn("OkBtn", finish, m.bh.MatchFinishOK, 0, -150);
            Kit.Btn("MenuBtn", finish, m.bh.MainMenu, -120, -150);
            Kit.Btn("ReplayBtn", finish, m.bh.Replay, 120, -150);
            Kit.Txt("Result", finish, "", 0, 100);
            Kit.Txt("Margin", finish, "", 0, 20);
            Kit.Txt("Unit", finish, "", 0, -50);

            Kit.Add<PlayerControllerChallenge>(m.player, pc =>
            {
                pc.CrowdAnimation = m.crowd; pc.FourAnimation = m.four; pc.SixAnimation = m.six; pc.OutAnimation = m.outAnim;
                pc.wicket_text = m.wickets.GetComponent<Text>();
                pc._cam = m.cam;
                pc.ballObject_Bowl = new[] { m.bowl };
                pc.ballObject_Bat = m.bat;
                pc.scoreText = m.score; pc.requiredRunsObj = required; pc.wicketsLeftText = m.wickets; pc.ballsLeftText = m.balls;
                pc.HighScore_popup = m.highScore;
                pc.pauseScreen = m.pause;
                pc.SoundHandler = m.sound;
                pc.RunsText = m.runsText;
                pc.TargetScreen = target;
                pc.MatchFinishPopUp = finish;
                pc.Runs_container_new = m.runsNew;
                pc.CatchingHand = m.hand;
                pc.CountDownObj = m.countDown;
                pc.SplitCountDown = m.split;
                pc._CountDownImages = Enumerable.Range(0, 6).Select(i => Kit.Art("CountDown" + i)).ToList();
            });
        }

        static void KnockoutModePlay()
        {
            var m = BuildMatch("Player_Knockout", true);
            var c = m.canvas;
            m.score = Kit.Txt("ScoreText", c, "RUNS : 0", -520, 320).gameObject;
            m.balls = Kit.Txt("BallsText", c, "Balls : 0", -520, 280).gameObject;
            m.best = Kit.Txt("BestScoreText", c, "Best : 0", -520, 240).gameObject;
            m.wickets = Kit.Txt("WicketsLeftText", c, "Wickets Left : 1", -520, 200).gameObject;

            // UpdateScore writes GetChild(1).GetChild(2) and (3) and hides GetChild(2) (the stamp,
            // shown again by name for a new best); the buttons are found by name.
            var score = Kit.UI("ScoreScreen", c);
            Kit.Img("Background", score);
            var panel = Kit.UI("ScorePanel", score);
            Kit.Txt("Title", panel, "KNOCKOUT", 0, 120);
            Kit.Txt("ScoreLabel", panel, "YOUR SCORE", 0, 60);
            Kit.Txt("Score", panel, "", 0, 0);
            Kit.Txt("Best", panel, "", 0, -50);
            Kit.Img("newHighscoreStamp", score, 200, 80, false);
            Kit.Btn("OkBtn", score, m.bh.KnockOutGameOver, 0, -150);
            Kit.Btn("MenuBtn", score, m.bh.MainMenu, -120, -150);
            Kit.Btn("ReplayBtn", score, m.bh.Replay, 120, -150);

            var instruction = Instructions(m, "KNOCKOUT: ONE WICKET. TAP AS THE BALL COMES TO HIT IT.");

            Kit.Add<PlayerControllerKnockout>(m.player, pc =>
            {
                pc.CrowdAnimation = m.crowd; pc.FourAnimation = m.four; pc.SixAnimation = m.six; pc.OutAnimation = m.outAnim;
                pc.wicket_text = m.wickets.GetComponent<Text>();
                pc._cam = m.cam;
                pc.ballObject_Bowl = new[] { m.bowl };
                pc.ballObject_Bat = m.bat;
                pc.scoreText = m.score; pc.ballsText = m.balls; pc.bestScoreText = m.best; pc.wicketsLeftText = m.wickets;
                pc.HighScore_popup = m.highScore;
                pc.pauseScreen = m.pause;
                pc.SoundHandler = m.sound;
                pc.Runs_container_new = m.runsNew;
                pc.ScoreScreen = score;
                pc.InstructionScreen = instruction;
                pc.CatchingHand = m.hand;
                pc.CountDownObj = m.countDown;
                pc.SplitCountDown = m.split;
            });
        }

        static void PracticeModePlay()
        {
            // Practice has no catching hand, out effect or wickets; the stumps only animate.
            var m = BuildMatch("Player_Practice", false);
            var c = m.canvas;
            m.score = Kit.Txt("ScoreText", c, "RUNS : 0", -520, 320).gameObject;
            m.balls = Kit.Txt("BallsText", c, "Balls : 0", -520, 280).gameObject;
            m.best = Kit.Txt("BestScoreText", c, "Best : 0", -520, 240).gameObject;
            var instruction = Instructions(m, "PRACTICE: TAP AS THE BALL COMES TO HIT IT.");

            Kit.Add<PlayerControllerPractice>(m.player, pc =>
            {
                pc.FourAnimation = m.four; pc.SixAnimation = m.six;
                pc._cam = m.cam;
                pc.ballObject_Bowl = new[] { m.bowl };
                pc.ballObject_Bat = m.bat;
                pc.scoreText = m.score; pc.ballsText = m.balls; pc.bestScoreText = m.best;
                pc.HighScore_popup = m.highScore;
                pc.pauseScreen = m.pause;
                pc.SoundHandler = m.sound;
                pc.RunsText = m.runsText;
                pc.Runs_container_new = m.runsNew;
                pc.CountDownObj = m.countDown;
                pc.SplitCountDown = m.split;
                pc.InstructionScreen = instruction;
            });
        }

        /// <summary>The instruction screen of knockout and practice, scaled up from 0 by the controller.</summary>
        static GameObject Instructions(Match m, string text)
        {
            var screen = Kit.UI("InstructionScreen", m.canvas);
            screen.transform.localScale = Vector3.zero;
            Kit.Img("Background", screen);
            Kit.Txt("Text", screen, text, 0, 60);
            Kit.Btn("OnInstructionContinue", screen, m.bh.OnInstructionContinue, 0, -150);
            Kit.Btn("ModeSelectionFromGamePlay", screen, m.bh.ModeSelectionFromGamePlay, -250, -150);
            return screen;
        }

        /// <summary>The field, the batsman (its controller added by the caller), the ball prefabs and
        /// the shared UI; with wickets, also the catching hand and the out effect. The batsman is made
        /// before the hand so that the controller's Start places the hand before TweenHand's Start
        /// moves it.</summary>
        static Match BuildMatch(string batsman, bool wickets)
        {
            var m = new Match { cam = Kit.MainCamera() };
            Kit.Obj("inGameBg").AddComponent<SpriteRenderer>().sprite = Kit.Art("inGameBg");
            m.crowd = Kit.Add<Animator>(Kit.Obj("Crowd", null, 0, 3));

            // Found by name; the controllers move it to x = SCREEN_SIZE.x - 1.12 (7.77).
            var runs = Kit.Obj("Runs_container", null, 7.77f, 0);
            Zone(runs, "Six", 3.45f, 16f);
            Zone(runs, "Three", -0.52f, 3.45f);
            Zone(runs, "Four", -2.08f, -0.52f);
            Zone(runs, "Two", -4.95f, -2.08f);
            Zone(runs, "One", -12f, -4.95f);
            m.runsNew = Kit.Obj("Runs_container_new", null, 7.77f, 0);

            var stumps = Kit.Obj("Stumps", null, -5.5f, -2.8f);
            stumps.AddComponent<SpriteRenderer>().sprite = Kit.Art("Stumps");
            stumps.AddComponent<BoxCollider2D>().size = new Vector2(0.6f, 1.6f);
            Kit.Add<Animator>(stumps);

            m.player = Kit.Obj("Player", null, -4.2f, -2.4f);
            Kit.Add<Animator>(m.player);
            if (batsman != null) Kit.Obj(batsman, m.player).AddComponent<SpriteRenderer>().sprite = Kit.Art(batsman);

            if (wickets)
            {
                m.hand = Kit.Obj("CatchingHand", null, 6.39f, -3.5f);
                m.hand.AddComponent<SpriteRenderer>().sprite = Kit.Art("CatchingHand");
                Kit.Add<Animator>(m.hand);
                var hand = m.hand;
                Kit.Add<TweenHand>(hand, th => th.CatchingHand = hand);
                var palm = Kit.Obj("Hand", hand);
                palm.AddComponent<BoxCollider2D>().size = new Vector2(1f, 1f);
                Kit.Add<RotateHand>(palm);
            }

            // The bowled ball: moved by its script, so its body is kinematic; its box triggers the stumps.
            m.bowl = Kit.Obj("ballBowl", null, 9.5f, -1.2f);
            m.bowl.AddComponent<SpriteRenderer>().sprite = Kit.Art("ball");
            m.bowl.AddComponent<Rigidbody2D>().isKinematic = true;
            m.bowl.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
            Kit.Add<BallMoveController>(m.bowl, b => b.bounceMaterial = new PhysicsMaterial2D { bounciness = 0.6f });
            Engine.MakePrefab(m.bowl);

            // The bat ball: a falling body pushed by AddForce; child 0 is the six's trail.
            m.bat = Kit.Obj("ballHit");
            m.bat.AddComponent<SpriteRenderer>().sprite = Kit.Art("ball");
            var body = m.bat.AddComponent<Rigidbody2D>();
            body.mass = 0.5f;
            body.gravityScale = 2.4f;
            m.bat.AddComponent<BoxCollider2D>().size = new Vector2(0.15f, 0.15f);
            Kit.Add<BallHitController>(m.bat);
            Kit.Obj("SixTrail", m.bat, active: false).AddComponent<SpriteRenderer>().sprite = Kit.Art("SixTrail");
            Engine.MakePrefab(m.bat);

            m.bh = Kit.Add<ButtonHandler>(Kit.Obj("ButtonHandler"));
            Kit.Add<TweenX>(Kit.Obj("TweenX"));
            var c = m.canvas = Kit.Canvas();
            m.runsText = Kit.Txt("RunsText", c, "", 520, 0).gameObject;
            Kit.Btn("pauseBtn", c, m.bh.PauseGame, 580, 300);

            // Countdown: its animation event ends it after 3 s of animator time (the challenge,
            // knockout and practice controllers hold it at speed 0 until they start it).
            m.countDown = Kit.Img("CountDownObj", c).gameObject;
            Kit.Add<CountDownScript>(m.countDown);
            Kit.Add<Animator>(m.countDown).AddEvent(3f, "CountDownComplete");
            m.split = Kit.Img("SplitCountDown", c, 0, 0, false).gameObject;

            m.four = Flash(c, "FourAnimation", "FOUR");
            m.six = Flash(c, "SixAnimation", "SIX");
            if (wickets) m.outAnim = Flash(c, "OutAnimation", "OUT");

            // HighScore_popup: GetChild(0) is scaled in x, BonusRunsDetails found by name.
            m.highScore = Kit.UI("HighScore_popup", c, 0, 150, false);
            var banner = Kit.Img("Banner", m.highScore).gameObject;
            banner.transform.localScale = new Vector3(0, 1, 1);
            Kit.Txt("Text", banner, "NEW BEST SCORE");
            Kit.Txt("BonusRunsDetails", m.highScore, "", 0, -40);

            // Pause screen: GetChild(1) and GetChild(2) slide in from viewport x 2 and -2 (1920
            // canvas pixels either side) to the centre.
            m.pause = Kit.UI("PauseScreen", c, active: false);
            Kit.Img("Overlay", m.pause);
            var menu = Kit.UI("PauseMenu", m.pause, 1920, 0);
            Kit.Btn("ResumeGame", menu, m.bh.ResumeGame, 0, 60);
            Kit.Btn("Replay", menu, m.bh.Replay, 0, -20);
            Kit.Btn("MainMenu", menu, m.bh.MainMenu, 0, -100);
            var title = Kit.UI("PauseTitle", m.pause, -1920, 0);
            Kit.Txt("Text", title, "GAME PAUSED", 0, 200);

            // The sound button: child 0 shows sound on, child 1 muted; shown while paused.
            m.sound = Kit.Btn("SoundOnOff", c, m.bh.SoundOnOff, 580, 200, false).gameObject;
            Kit.Img("SoundOn", m.sound);
            Kit.Img("SoundOff", m.sound);
            return m;
        }

        /// <summary>A run zone box spanning y lo..hi in the column x 19.75..23.75 (world).</summary>
        static void Zone(GameObject runs, string name, float lo, float hi)
        {
            var zone = Kit.Obj(name, runs, 19.75f + 2f - 7.77f, (lo + hi) / 2);
            zone.AddComponent<BoxCollider2D>().size = new Vector2(4f, hi - lo);
            Kit.Add<Animator>(zone);
        }

        /// <summary>A four/six/out effect: an animated image with its word.</summary>
        static Animator Flash(GameObject canvas, string name, string word)
        {
            var go = Kit.Img(name, canvas, 0, 100).gameObject;
            Kit.Txt("Label", go, word);
            return Kit.Add<Animator>(go);
        }
    }
}
