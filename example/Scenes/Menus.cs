// The menu scenes (mode, team and match selection) and the result scene.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>Mode selection: the five modes; the back key (GameManager) goes to IntroScene.</summary>
        static void ModeSelection()
        {
            var (canvas, bh) = MenuScene();
            Kit.Txt("Title", canvas, "SELECT MODE", 0, 300);
            var modes = Kit.UI("Modes", canvas);
            MenuButton("OnCWCSelected", modes, bh.OnCWCSelected, "WORLD CUP", -400, 100);
            MenuButton("OnIPLSelected", modes, bh.OnIPLSelected, "IPL", 0, 100);
            MenuButton("OnChallengeSelected", modes, bh.OnChallengeSelected, "CHALLENGE", 400, 100);
            MenuButton("OnKnockoutSelected", modes, bh.OnKnockoutSelected, "KNOCKOUT", -200, -150);
            MenuButton("OnPracticeSelected", modes, bh.OnPracticeSelected, "PRACTICE", 200, -150);
        }

        static void CWCTeamSelection() => TeamSelection(CwcTeams);

        static void IPLTeamSelection() => TeamSelection(IplTeams);

        /// <summary>A team button each (SelectTeam loads MatchSelection), and back to ModeSelection.</summary>
        static void TeamSelection(string[] teams)
        {
            var (canvas, bh) = MenuScene();
            bh.SelectTeamText = Kit.Txt("SelectTeamText", canvas, "SELECT TEAM", 0, 300).gameObject;
            var container = Kit.UI("TeamContainerNew", canvas);
            for (int i = 0; i < teams.Length; i++)
            {
                string team = teams[i];
                MenuButton("SelectTeam:" + team, container, () => bh.SelectTeam(team), team, -480 + 160 * (i % 7), 100 - 200 * (i / 7));
            }
            MenuButton("CupSelectionBack", canvas, bh.CupSelectionBack, "BACK", -560, 300);
        }

        /// <summary>The wicket counts and each one's stars for the best score (thresholds exist for 1, 3 and 5).</summary>
        static void MatchSelection()
        {
            var (canvas, bh) = MenuScene();
            bh.SelectMatchText = Kit.Txt("SelectMatchText", canvas, "SELECT MATCH", 0, 300).gameObject;
            var matches = Kit.UI("Matches", canvas);
            int[] wickets = { 1, 3, 5, 10 };
            for (int i = 0; i < wickets.Length; i++)
            {
                int w = wickets[i];
                var b = MenuButton("PlayGame:" + w, matches, () => bh.PlayGame(w), w + (w == 1 ? " WICKET" : " WICKETS"), -450 + 300 * i, 0);
                if (w != 10) StarRow("Stars", b.gameObject, w, false);
            }
        }

        /// <summary>The result: the mode's board (CWC or IPL team totals, challenge or knockout ranks),
        /// the stars of this game, the result buttons, and the global leaderboard parked off-screen
        /// (IntroScene's LeaderboardScreen). No script shows or hides the boards by mode (each only
        /// skips its work outside its mode), so the builder shows the one for GameManager.SelectedMode.</summary>
        static void GameOverScene()
        {
            string mode = GameManager._obj != null ? GameManager._obj.SelectedMode : "";
            var (canvas, bh) = MenuScene();
            TeamBoard<TeamLeaderboard>("CWCTeamBoard", canvas, CwcTeams, mode == "CWC", "team_score.php", 127.5f);
            TeamBoard<IPLTeamLeaderboard>("IPLTeamBoard", canvas, IplTeams, mode == "IPL", "ipl_team_score.php", 103.5f);
            var result = Kit.UI("Result", canvas, 0, 280, mode != "CHALLENGE");
            var stars = StarRow("Stars", result, 0, true).gameObject;
            // The stars' animation ends by handing its last star to EventCompletion; StatsAnim
            // keeps its inspector Amount.
            Kit.Add<EventCompletion>(stars);
            Kit.Add<Animator>(stars).AddEvent(1f, "ReverseTween", stars.transform.GetChild(4).gameObject);
            Kit.Add<StatsAnim>(result);
            RankBoard<ChallengeLeaderboardData>("ChallengeBoard", canvas, mode == "CHALLENGE",
                new[] { "Rank", "Name", "Win", "Lose", "Tie" }, "challenge_update_score.php", "challenge_get_leaderboard.php", "challenge_update_personal_stats.php");
            RankBoard<KnockoutLeaderboardData>("KnockoutBoard", canvas, mode == "KNOCKOUT",
                new[] { "Rank", "Name", "Score", "Balls" }, "knockout_update_score.php", "knockout_get_leaderboard.php", "update_personal_stats.php");

            var buttons = Kit.UI("Buttons", canvas, 0, -300);
            MenuButton("Replay", buttons, bh.Replay, "REPLAY", -500);
            MenuButton("MainMenu", buttons, bh.MainMenu, "MAIN MENU", -375);
            MenuButton("ShowGlobalLeaderboard", buttons, bh.ShowGlobalLeaderboard, "LEADERBOARD", -250);
            MenuButton("ShowCareer", buttons, bh.ShowCareer, "CAREER", 0);
            MenuButton("ShowLeaderboard", buttons, bh.ShowLeaderboard, "PLAY GAMES", 125);
            MenuButton("ShowAchievements", buttons, bh.ShowAchievements, "ACHIEVEMENTS", 250);
            MenuButton("AllShare", buttons, bh.AllShare, "SHARE", 375);
            MenuButton("RateMyApp", buttons, bh.RateMyApp, "RATE", 500);
            MenuButton("ShowMoreGames", buttons, bh.ShowMoreGames, "MORE GAMES", 625);

            LeaderboardScreen(canvas, bh, bh.ShowGameOver_LB);
        }

        // ---- parts ---------------------------------------------------------------------------

        /// <summary>Camera, canvas with the ButtonHandler, and the sound button that CWCTeamSelection
        /// (banner, sound icons, time scale) binds.</summary>
        static (GameObject canvas, ButtonHandler bh) MenuScene()
        {
            Kit.MainCamera();
            var canvas = Kit.Canvas();
            var bh = Kit.Add<ButtonHandler>(canvas, b => b._rect = canvas.GetComponent<RectTransform>());
            var sound = Kit.Btn("SoundOnOff", canvas, bh.SoundOnOff, 560, 300).gameObject;
            Kit.Txt("Label", Kit.Img("SoundOn", sound).gameObject, "SOUND ON");
            Kit.Txt("Label", Kit.Img("SoundOff", sound, active: false).gameObject, "SOUND OFF");
            Kit.Add<CWCTeamSelection>(canvas, s => s.soundContainer = sound);
            return (canvas, bh);
        }

        /// <summary>A button with a Text label as its first child.</summary>
        static Button MenuButton(string name, GameObject parent, Action onClick, string label, float x = 0, float y = 0)
        {
            var b = Kit.Btn(name, parent, onClick, x, y);
            Kit.Txt("Label", b.gameObject, label);
            return b;
        }

        /// <summary>A StarController with its five star Images as children.</summary>
        static StarController StarRow(string name, GameObject parent, int wickets, bool animated)
        {
            var go = Kit.UI(name, parent, 0, -60);
            for (int i = 0; i < 5; i++) Kit.Img("Star" + (i + 1), go, -80 + 40 * i);
            return Kit.Add<StarController>(go, s =>
            {
                s.num_wickets = wickets;
                s.b_animatedStars = animated;
                s.emptyStarSprite = Kit.Art("EmptyStar");
            });
        }

        /// <summary>A team logo whose texture carries the team code (SetTeamLogo copies the texture).</summary>
        static Sprite TeamLogo(string team)
        {
            var s = Kit.Art(team);
            s.texture.name = team;
            return s;
        }

        /// <summary>TeamLeaderboard or IPLTeamLeaderboard: a slot per team (0 highlight, 1 logo, 2 rank,
        /// 3 bar, 4 score), the popup with this game's score, the logos.</summary>
        static void TeamBoard<T>(string name, GameObject canvas, string[] teams, bool active, string path, float popupOffset) where T : MonoBehaviour
        {
            var board = Kit.UI(name, canvas, 0, 0, active);
            Kit.Img("Title", board, 0, 200);
            var logos = new List<Image>();
            var scores = new List<Text>();
            var slots = new List<RectTransform>();
            int columns = teams.Length > 8 ? 7 : 4;
            for (int i = 0; i < teams.Length; i++)
            {
                float x = columns == 7 ? -480 + 160 * (i % 7) : new[] { -245, -85, 85, 245 }[i % 4];
                var slot = Kit.UI("Slot" + (i + 1), board, x, new[] { 6, -153 }[i / columns]);
                Kit.Img("Highlight", slot);
                logos.Add(Kit.Img("Logo", slot));
                Kit.Txt("Rank", slot, (i + 1).ToString());
                Kit.Img("Bar", slot);
                scores.Add(Kit.Txt("Score", slot));
                slots.Add(slot.GetComponent<RectTransform>());
            }
            var popup = Kit.UI("YourScorePopup", board, slots[0].anchoredPosition.x + popupOffset, slots[0].anchoredPosition.y);
            var yourScore = Kit.Txt("YourScore", popup);
            var script = Kit.Add<T>(board, s =>
            {
                SetField(s, "TeamStatsLogo", logos);
                SetField(s, "TeamNameText", scores);
                SetField(s, "TeamLogoPosition", slots);
                SetField(s, "yourScorePopup", popup.GetComponent<RectTransform>());
                SetField(s, "yourScore", yourScore);
                SetField(s, "yourScoreHighlight", Kit.Art("YourScoreHighlight"));
                foreach (string team in teams) SetField(s, team.ToLowerInvariant() + "Logo", TeamLogo(team));
            });
            Kit.Links(script, ("url", path));
        }

        /// <summary>ChallengeLeaderboardData or KnockoutLeaderboardData on an always-active holder (the
        /// challenge board fills only while a KnockoutLeaderboardData is awake); its panel shows in its mode.
        /// Strip and "You" row: a column each, with a Text as its first child.</summary>
        static void RankBoard<T>(string name, GameObject canvas, bool active, string[] columns, string updateScore, string getLeaderboard, string updateStats) where T : MonoBehaviour
        {
            var holder = Kit.UI(name, canvas);
            var panel = Kit.UI("Panel", holder, 0, 0, active);
            Kit.Img("Title", panel, 0, 200);
            var you = Kit.UI("YourRank", panel, 0, -200);
            foreach (string c in columns) Kit.Txt("Text", Kit.UI(c, you), "");
            var content = Kit.UI("Content", Kit.UI("ScrollView", panel));
            var strip = Kit.UI(name + "Strip", null);
            foreach (string c in columns) Kit.Txt("Text", Kit.UI(c, strip), "");
            Engine.MakePrefab(strip);
            var script = Kit.Add<T>(holder, s =>
            {
                SetField(s, "m_strip", strip);
                SetField(s, "_parentLeaderboardData", content);
                SetField(s, "youRank", you);
                SetField(s, "buttonsParent", panel.transform);
                SetField(s, "m_leaderboard", panel);
            });
            Kit.Links(script, ("link_register_user", "register.php"), ("link_update_score", updateScore),
                ("link_get_leaderboard", getLeaderboard), ("link_update_personal_stats", updateStats), ("get_personal_stats", "get_personal_stats.php"));
        }

        /// <summary>Sets a public field by name (the two team boards and rank boards share their field names).</summary>
        static void SetField(object script, string field, object value) =>
            (script.GetType().GetField(field) ?? throw new ArgumentException(field)).SetValue(script, value);
    }
}
