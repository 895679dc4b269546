// Every scene the scripts load, each built as its scene file would hold it: just the objects
// that its scripts look up or bind.
using UnityEngine;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Fourteen codes, and each one is also registered as a scene name. The team board lays out
        /// more than eight teams in seven columns over two rows. Each code in lower case plus
        /// "Logo" (e.g. "indLogo") must be a public field of TeamLeaderboard, or SetField throws.
        /// </summary>
        public static readonly string[] CwcTeams = { "IND", "AUS", "PAK", "SA", "WI", "SL", "ENG", "NZ", "BAN", "IRE", "ZIM", "AFG", "SCO", "UAE" };
        /// <summary>
        /// Eight teams give the board four columns over two rows. Its row table has two entries, so
        /// this list must stay at eight or fewer.
        /// </summary>
        public static readonly string[] IplTeams = { "MI", "GL", "DD", "RPS", "RCB", "SRH", "KXIP", "KKR" };

        public static void RegisterAll()
        {
            Engine.RegisterScene("IntroScene", IntroScene);
            Engine.RegisterScene("ModeSelection", ModeSelection);
            Engine.RegisterScene("CWCTeamSelection", CWCTeamSelection);
            Engine.RegisterScene("IPLTeamSelection", IPLTeamSelection);
            Engine.RegisterScene("MatchSelection", MatchSelection);
            // The foreach variable is captured fresh on each pass, so each scene's lambda builds
            // its own team's match.
            foreach (string team in CwcTeams) Engine.RegisterScene(team, () => TeamMatch(team));
            foreach (string team in IplTeams) Engine.RegisterScene(team, () => TeamMatch(team));
            Engine.RegisterScene("ChallengeModePlay", ChallengeModePlay);
            Engine.RegisterScene("KnockoutModePlay", KnockoutModePlay);
            Engine.RegisterScene("PracticeModePlay", PracticeModePlay);
            Engine.RegisterScene("GameOverScene", GameOverScene);
        }
    }
}
