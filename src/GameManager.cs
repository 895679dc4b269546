/*
 * Persistent singleton that holds game state shared across scenes and routes the hardware back
 * key. Other scripts reach it through the static _obj and set its public fields, such as the
 * selected mode, the pause flag and the flags for which popup is open; Update reads those flags to
 * decide what a back press does in the active scene. It also stores preferences and night mode at
 * startup, and picks a challenge-mode target whose difficulty rises with the saved session count.
 * The rest reports tiered achievements through ThirdParties, saves, loads and rotates images, and
 * wraps DOTween moves of UI elements with optional callbacks by method name.
 */
#region Namespace
using UnityEngine;
using System.Collections;
using P31;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.UI;
using System.IO;
using UnityEngine.EventSystems;
using DG.Tweening;
using System.Collections.Generic;
using I2.Loc;
#endregion

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Static instance set in Awake and kept across scene loads; every other member here, and the
    /// scripts that call in, go through it.
    /// </summary>
    public static GameManager _obj;

    /// <summary>
    /// Runs of the current game; ACH_GameScore compares it with its thresholds and ResetOnReplay
    /// sets it back to zero.
    /// </summary>
    public int GAME_SCORE = 0;
    public Vector2 SCREEN_SIZE;
    public int WICKETS_SELECTED = 1;
    public int BALL_NUMBER = 0;
    public string SELECTED_TEAM = string.Empty;
    public float CameraSize = 5f;
    public string TEAM_NAME = string.Empty;
    public bool b_IsLoaderShown = false;
    public bool b_isGamePaused = false;
    /// <summary>
    /// Loaded from the TOTAL_GAME_SCORE preference at the end of Awake, so it starts each launch at
    /// the saved value.
    /// </summary>
    public int TOTAL_GAME_SCORE = 0;
    public int BALLS_FACED = 0;
    public bool b_nightMode = false;
    public bool b_updateShown = false;
    public int gamePlayCount = 0;
    public int GAME_SCORE_NEW;
    public bool m_isBadWordsFetched;
    public bool m_isEnterNameOn = false;
    public Sprite CWC_GameBG, IPL_GameBG, CHALLENGE_GameBG, KNOCKOUT_GameBG, PRACTICE_GameBG;
    public int[] WICKET_STAR_1 = new int[5] { 10, 25, 50, 100, 150 };
    public int[] WICKET_STAR_3 = new int[5] { 30, 75, 150, 300, 450 };
    public int[] WICKET_STAR_5 = new int[5] { 50, 125, 250, 500, 1050 };
    public string CURRENT_SCREEN = string.Empty;
    public string m_userName = string.Empty;
    public int maxNameLength = 15;
    public bool b_editName = false;
    public bool b_appInstalled = false;
    public bool b_installApp = false;
    public bool b_isSaveMeScreen = false;
    public bool b_isLeaderboardOn = false;
    public string currentPkgID = string.Empty;
    public int saveMeWickets = 1;
    public int SCORE_LIMIT = 150;
    public int rateUsPopupCount = 0;
    public float FADE_TIME = 0.5f;
    public bool _isPromoPopup = false;
    public int promoPopupCounter = 1;
    /// <summary>
    /// Read by Update to pick which controller gets pause and resume; the values it checks are
    /// "CWC", "IPL", "CHALLENGE", "KNOCKOUT" and "PRACTICE". Any other value makes the back key do
    /// nothing during play.
    /// </summary>
    public string SelectedMode = string.Empty;
    public System.DateTime old_date_string, server_date_string;
    public bool rewardServerResponse = false;
    public int RewardedScore = 0;
    public bool isRewardApplied = false;

    public int _playedBalls = 0;

    public bool is_100_Crossed = false;

    public bool is_50_Crossed = false;

    public bool is_30_Crossed = false;

    public List<Sprite> _avatarSprite;
    public List<Sprite> _trophySprite;

    public bool b_isAvatarScreenOn = false;
    public bool b_isExitPopUpOn;
    #region FREEHIT Attribute
    public bool _freeHitPopUpShown;
    public bool _freeHitShot;
    #endregion

    #region Picture Variable
    public bool p_isSelectPictureScreenOn;
    public bool p_isAvatarScreenOn;
    public bool p_isGalleryScreenOn;
    public bool p_isCameraScreenOn;
    public Texture2D _imageTexture;
    public string _imagePath;
    #endregion
    #region DailyReward Variable
    public bool d_dailySpin;
    public bool d_server_timeAssigned;
    public bool d_isDailyRewardShown;
    public bool _lastBallDot = true;
    public bool _dailySpinTaken = true;
    public string _prizeType = string.Empty;
    #endregion
    #region Practice Mode Attribute
    /// <summary>
    /// Written by SetTarget_ChallengeMode as the balls, runs and wickets of the target.
    /// </summary>
    public int numberOfBallsLeft;
    public int numberOfRunsLeft;
    public int numberOfWicketsLeft;
    public int SIX_COUNT = 0, FOUR_COUNT = 0;
    public int TOTAL_SIX_COUNT;
    public int TOTAL_FOUR_COUNT;
    #endregion
    #region Itro Scene Attribute
    public bool isCountDownOn = false;
    public bool isInstructionOn = false;
    #endregion
    #region KnockOut  Variable
    public Rect activeRect = new Rect(0f, -25f, 245.76f, 210.72f);
    public Rect inActiveRect = new Rect(-220, 30, 194.76f, 166.82f);
    #endregion
    //ARRAY FOR UNLOCKING ACHIEVEMENT AND POINTS
    public string[] ACH_LIST = new string[25] {"Hat-Trick of Fours - 4x4x4",
                                            "Double Hat-Trick of Fours - 4x4x4x4x4x4",
                                            "Hat-Trick of Sixes - 6x6x6",
                                            "Double Hat-Trick of Sixes - 6x6x6x6x6x6",
                                            "Personal 50 Runs",
                                            "Personal 100 Runs",
                                            "Personal 200 Runs",
                                            "25+ Fours in an Inning",
                                            "25+ Sixes in an Inning",
                                            "Total 100 Runs",
                                            "Total 200 Runs",
                                            "Total 300 Runs",
                                            "Total 400 Runs",
                                            "Total 500 Runs",
                                            "Overall 10,000 Runs",
                                            "1st Win - Challenge Mode",
                                            "5 Wins - Challenge Mode",
                                            "10 Wins - Challenge Mode",
                                            "20 Wins - Challenge Mode",
                                            "50 Wins - Challenge Mode",
                                            "100 Wins - Challenge Mode",
                                            "10 Runs - Knockout Mode",
                                            "20 Runs - Knockout Mode",
                                            "50 Runs - Knockout Mode",
                                            "100 Runs - Knockout Mode"
                                            };

    /// <summary>
    /// ACH_LIST, ACH_ID and ACH_POINTS run in parallel by index, 25 entries each, so each
    /// achievement's name, id and points must stay at the same position in all three arrays.
    /// </summary>
    public string[] ACH_ID = new string[25] {"YOUR_ACHIEVEMENT_ID_01",
                                        "YOUR_ACHIEVEMENT_ID_02",
                                        "YOUR_ACHIEVEMENT_ID_03",
                                        "YOUR_ACHIEVEMENT_ID_04",
                                        "YOUR_ACHIEVEMENT_ID_05",
                                        "YOUR_ACHIEVEMENT_ID_06",
                                        "YOUR_ACHIEVEMENT_ID_07",
                                        "YOUR_ACHIEVEMENT_ID_08",
                                        "YOUR_ACHIEVEMENT_ID_09",
                                        "YOUR_ACHIEVEMENT_ID_10",
                                        "YOUR_ACHIEVEMENT_ID_11",
                                        "YOUR_ACHIEVEMENT_ID_12",
                                        "YOUR_ACHIEVEMENT_ID_13",
                                        "YOUR_ACHIEVEMENT_ID_14",
                                        "YOUR_ACHIEVEMENT_ID_15",
                                        "YOUR_ACHIEVEMENT_ID_16",
                                        "YOUR_ACHIEVEMENT_ID_17",
                                        "YOUR_ACHIEVEMENT_ID_18",
                                        "YOUR_ACHIEVEMENT_ID_19",
                                        "YOUR_ACHIEVEMENT_ID_20",
                                        "YOUR_ACHIEVEMENT_ID_21",
                                        "YOUR_ACHIEVEMENT_ID_22",
                                        "YOUR_ACHIEVEMENT_ID_23",
                                        "YOUR_ACHIEVEMENT_ID_24",
                                        "YOUR_ACHIEVEMENT_ID_25"
                                        };
    /// <summary>
    /// Points paid for the achievement at the same index in ACH_ID and ACH_LIST.
    /// </summary>
    public int[] ACH_POINTS = new int[] { 5,
                                         10,
                                         10,
                                         20,
                                         15,
                                         30,
                                         50,
                                         50,
                                         70,
                                         20,
                                         40,
                                         60,
                                         80,
                                         100,
                                         100,
                                         5,
                                         10,
                                         15,
                                         20,
                                         50,
                                         100,
                                         5,
                                         15,
                                         20,
                                         100
                                         };
    #region PersonalStats
    /// <summary>
    /// Held as a struct field, so callers must change it through GameManager._obj._personalStats; a
    /// copy taken into a local variable changes only that copy.
    /// </summary>
    public PersonalStats _personalStats = new PersonalStats();

    /// <summary>
    /// Stats kept as display strings; CurrentPersonalStats keeps the same kind of figures as
    /// integers.
    /// </summary>
    public struct PersonalStats
    {
        public string s_totalmatches;
        public string s_totalRuns;
        public string s_ballFaced;
        public string s_totaloutcounter;
        public string s_highestindividualruns;
        public string s_strikerate;
        public string s_average;
        public string s_totalhundreds;
        public string s_minballsforhundred;
        public string s_totalfifties;
        public string s_minballsforfifty;
        public string s_totalthirties;
        public string s_totalsixes;
        public string s_totalfours;
        public string s_catchout;
        public string s_bowledout;
        public string s_rank;
    }

    public CurrentPersonalStats _currentStats = new CurrentPersonalStats();
    /// <summary>
    /// Integer counters reset by InitializeCurrentStats from Awake. Being a struct, it must be
    /// updated through the field, the same as PersonalStats.
    /// </summary>
    public struct CurrentPersonalStats
    {
        public int s_totalmatches;
        public int s_totalRuns;
        public int s_ballFaced;
        public int s_totaloutcounter;
        public int s_highestindividualruns;
        public int s_totalhundreds;
        public int s_ballsforhundred;
        public int s_totalfifties;
        public int s_ballsforfifty;
        public int s_totalthirties;
        public int s_totalsixes;
        public int s_totalfours;
        public int s_catchout;
        public int s_bowledout;
    }
    
    public List<int> s_highestIndividualScoreContainer = new List<int>();
    public List<int> s_lowestHundredBallContainer = new List<int>();
    public List<int> s_lowestFiftyBallContainer = new List<int>();


    #endregion

    #region Challenge Mode

    public string challengeStatus = string.Empty;
    #endregion
    /// <summary>
    /// Only the first instance keeps itself in _obj and survives scene loads. It also seeds
    /// preferences, resets the current stats, sets night mode and loads the saved total score.
    /// </summary>
    private void Awake()
    {

        // A second copy, such as one placed in a scene loaded later, destroys its own GameObject
        // and leaves the first instance in _obj.
        if (_obj)
        {
            Destroy(gameObject);
        }
        else
        {
            _obj = this;
            DontDestroyOnLoad(this);
        }
        // Records the first launch time only once, while the preference is still empty; later
        // launches keep the stored value.
        if (PlayerPrefs.GetString("FIRSTLAUNCHTIME") == string.Empty)
        {
            PlayerPrefs.SetString("FIRSTLAUNCHTIME", System.DateTime.Now.ToString());
        }
        // An unregistered user gets IS_USER_FIRST_TIME = 0, and Update then blocks the back key on
        // the picture-selection screen.
        if (PlayerPrefs.GetInt("P_REGISTEREDUSER") == 0)
        {
            PlayerPrefs.SetInt("IS_USER_FIRST_TIME", 0);
        }

        InitializeCurrentStats();
        System.DateTime _currentTime = System.DateTime.Now;

        // Because of operator precedence this reads Hour >= 18 || (Hour >= 0 && Hour <= 6), so
        // night mode is set for hours 18–23 and 0–6, and stays off from 7 to 17.
        if (_currentTime.Hour >= 18 || _currentTime.Hour >= 00 && _currentTime.Hour <= 06)
        {

            b_nightMode = true;

            GameObject _bg = GameObject.Find("mainBG");

        }
        TOTAL_GAME_SCORE = PlayerPrefs.GetInt("TOTAL_GAME_SCORE");
    }

    /// <summary>
    /// Increments the TotalSessions preference, then picks a random target from the band that the
    /// new count falls in, so later sessions get more balls, a higher run rate and more wickets.
    /// </summary>
    public void SetTarget_ChallengeMode()
    {
        // The count is raised before it is read, so the first call uses session 1 and falls in the
        // first band.
        PlayerPrefs.SetInt("TotalSessions", PlayerPrefs.GetInt("TotalSessions") + 1);
        int _session = PlayerPrefs.GetInt("TotalSessions");
        float _rpb = 0;
        if (_session <= 5)
        {
            // Random.Range with int arguments excludes the max, so this gives 5–9 balls and
            // exactly 2 wickets, while the float run rate includes both ends. Example: 7 balls at
            // 1.9 runs per ball gives 13.3, which CeilToInt rounds up to 14 runs.
            numberOfBallsLeft = UnityEngine.Random.Range(5, 10);
            _rpb = UnityEngine.Random.Range(1.8f, 2f);
            numberOfRunsLeft = Mathf.CeilToInt(numberOfBallsLeft * _rpb);
            numberOfWicketsLeft = UnityEngine.Random.Range(2, 3);
        }
        else if (_session > 5 && _session <= 10)
        {
            numberOfBallsLeft = UnityEngine.Random.Range(5, 15);
            _rpb = UnityEngine.Random.Range(2f, 2.25f);
            numberOfRunsLeft = Mathf.CeilToInt(numberOfBallsLeft * _rpb);
            numberOfWicketsLeft = UnityEngine.Random.Range(3, 4);
        }
        else if (_session > 10 && _session <= 20)
        {
            numberOfBallsLeft = UnityEngine.Random.Range(10, 15);
            _rpb = UnityEngine.Random.Range(2f, 2.5f);
            numberOfRunsLeft = Mathf.CeilToInt(numberOfBallsLeft * _rpb);
            numberOfWicketsLeft = UnityEngine.Random.Range(3, 4);
        }
        else if (_session > 20 && _session <= 30)
        {
            numberOfBallsLeft = UnityEngine.Random.Range(10, 20);
            _rpb = UnityEngine.Random.Range(2.25f, 2.75f);
            numberOfRunsLeft = Mathf.CeilToInt(numberOfBallsLeft * _rpb);
            numberOfWicketsLeft = UnityEngine.Random.Range(3, 4);
        }
        else if (_session > 30 && _session <= 40)
        {
            numberOfBallsLeft = UnityEngine.Random.Range(20, 25);
            _rpb = UnityEngine.Random.Range(2.5f, 3f);
            numberOfRunsLeft = Mathf.CeilToInt(numberOfBallsLeft * _rpb);
            numberOfWicketsLeft = UnityEngine.Random.Range(3, 5);
        }
        else if (_session > 40 && _session <= 50)
        {
            numberOfBallsLeft = UnityEngine.Random.Range(20, 30);
            _rpb = UnityEngine.Random.Range(2.5f, 3.25f);
            numberOfRunsLeft = Mathf.CeilToInt(numberOfBallsLeft * _rpb);
            // numberOfRunsLeft / 25 is integer division and finishes before CeilToInt sees it, so
            // the result is rounded down. Example: 20 balls at 3.2 runs per ball give 64 runs and
            // 64 / 25 = 2 wickets.
            numberOfWicketsLeft = Mathf.CeilToInt(numberOfRunsLeft / 25);
        }
        else if (_session > 50)
        {
            // Sessions above 50 use 30–59 balls; wickets again come from runs divided by 25.
            // Example: 40 balls at 3.0 runs per ball give 120 runs and 4 wickets.
            numberOfBallsLeft = UnityEngine.Random.Range(30, 60);
            _rpb = UnityEngine.Random.Range(2.75f, 3.5f);
            numberOfRunsLeft = Mathf.CeilToInt(numberOfBallsLeft * _rpb);
            numberOfWicketsLeft = (int)Mathf.Floor(numberOfRunsLeft / 25);
        }
    }

    /// <summary>
    /// Maps the active scene name to a player object name; only "IND" and "ChallengeModePlay" are
    /// mapped, and any other scene returns an empty string.
    /// </summary>
    public string CheckPlayer()
    {
        string _playerName = string.Empty;
        Scene currentScene = SceneManager.GetActiveScene();
        string sceneName = currentScene.name;
        switch (sceneName)
        {
            case "IND":
                _playerName = "Player_IND";
                break;
            case "ChallengeModePlay":
                _playerName = "Player_Challenge";
                break;

            default:
                break;
        }

        return _playerName;
    }
    /// <summary>
    /// Sets every counter in _currentStats to zero except s_ballsforfifty, which starts at 10.
    /// </summary>
    private void InitializeCurrentStats()
    {
        _currentStats.s_totalmatches = 0;
        _currentStats.s_totalRuns = 0;
        _currentStats.s_ballFaced = 0;
        _currentStats.s_totaloutcounter = 0;
        _currentStats.s_highestindividualruns = 0;
        _currentStats.s_totalhundreds = 0;
        _currentStats.s_ballsforhundred = 0;
        _currentStats.s_totalfifties = 0;
        _currentStats.s_ballsforfifty = 10;
        _currentStats.s_totalthirties = 0;
        _currentStats.s_totalsixes = 0;
        _currentStats.s_totalfours = 0;
        _currentStats.s_catchout = 0;
        _currentStats.s_bowledout = 0;
    }


    #region Achievements
    /// <summary>
    /// Reports only the highest tier reached, one call per invocation. Example: 120 runs fails the
    /// &gt; 199 test and passes &gt; 99, so only index 5 is reported; below 50 nothing is sent.
    /// </summary>
    public void ACH_SingleWicketScore(int score)
    {
        if (score > 199)
        {
            ThirdParties.i.ReportAchievements(_obj.ACH_ID[6], _obj.ACH_LIST[6], _obj.ACH_POINTS[6]);
        }
        else if (score > 99)
        {
            ThirdParties.i.ReportAchievements(_obj.ACH_ID[5], _obj.ACH_LIST[5], _obj.ACH_POINTS[5]);
        }
        else if (score > 49)
        {
            ThirdParties.i.ReportAchievements(_obj.ACH_ID[4], _obj.ACH_LIST[4], _obj.ACH_POINTS[4]);
        }
    }
    /// <summary>
    /// Reads the GAME_SCORE field rather than a parameter, so the score must be set before the
    /// call. Only the top tier reached is reported. Example: 350 gives index 11; 99 or less gives
    /// nothing.
    /// </summary>
    public void ACH_GameScore()
    {
        if (GAME_SCORE > 499)
        {
            ThirdParties.i.ReportAchievements(_obj.ACH_ID[13], _obj.ACH_LIST[13], _obj.ACH_POINTS[13]);
        }
        else if (GAME_SCORE > 399)
        {
            ThirdParties.i.ReportAchievements(_obj.ACH_ID[12], _obj.ACH_LIST[12], _obj.ACH_POINTS[12]);
        }
        else if (GAME_SCORE > 299)
        {
            ThirdParties.i.ReportAchievements(_obj.ACH_ID[11], _obj.ACH_LIST[11], _obj.ACH_POINTS[11]);
        }
        else if (GAME_SCORE > 199)
        {
            ThirdParties.i.ReportAchievements(_obj.ACH_ID[10], _obj.ACH_LIST[10], _obj.ACH_POINTS[10]);
        }
        else if (GAME_SCORE > 99)
        {
            ThirdParties.i.ReportAchievements(_obj.ACH_ID[9], _obj.ACH_LIST[9], _obj.ACH_POINTS[9]);
        }
    }
    /// <summary>
    /// Reports index 14 with no check of its own, so the caller must decide the overall threshold
    /// has been met.
    /// </summary>
    public void ACH_TotalScore()
    {
        ThirdParties.i.ReportAchievements(_obj.ACH_ID[14], _obj.ACH_LIST[14], _obj.ACH_POINTS[14]);
    }
    /// <summary>
    /// Wins are read from the TOTAL_WINS preference, which must be updated before this call.
    /// </summary>
    public void ACH_TotalWins()
    {
        // The else-if chain reports one tier only. Example: 12 wins passes > 9 and reports index
        // 17; 0 wins reports nothing.
        int totalWins = PlayerPrefs.GetInt("TOTAL_WINS");

        if (totalWins > 99)
        {
            ThirdParties.i.ReportAchievements(_obj.ACH_ID[20], _obj.ACH_LIST[20], _obj.ACH_POINTS[20]);
        }
        else if (totalWins > 49)
        {
            ThirdParties.i.ReportAchievements(_obj.ACH_ID[19], _obj.ACH_LIST[19], _obj.ACH_POINTS[19]);
        }
        else if (totalWins > 19)
        {
            ThirdParties.i.ReportAchievements(_obj.ACH_ID[18], _obj.ACH_LIST[18], _obj.ACH_POINTS[18]);
        }
        else if (totalWins > 9)
        {
            ThirdParties.i.ReportAchievements(_obj.ACH_ID[17], _obj.ACH_LIST[17], _obj.ACH_POINTS[17]);
        }
        else if (totalWins > 4)
        {
            ThirdParties.i.ReportAchievements(_obj.ACH_ID[16], _obj.ACH_LIST[16], _obj.ACH_POINTS[16]);
        }
        else if (totalWins > 0)
        {
            ThirdParties.i.ReportAchievements(_obj.ACH_ID[15], _obj.ACH_LIST[15], _obj.ACH_POINTS[15]);
        }
    }

    #endregion

    /// <summary>
    /// Handles Escape, which is the back button on Android. In each scene the first matching branch
    /// wins, so the order of the checks sets which open screen or popup closes first.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Scene _currentScene = SceneManager.GetActiveScene();
            // On the game-over screen a first press closes an open leaderboard and shows the
            // banner again; a press with no leaderboard open loads IntroScene behind the
            // preloader.
            if (_currentScene.name == "GameOverScene")
            {
                if (b_isLeaderboardOn)
                {
                    b_isLeaderboardOn = false;

                    ThirdParties.i.ShowBanner();
                    LeaderboardData._obj.HideLeaderboard();
                }
                else
                {
                    _obj.ShowPreloader("Please Wait", "Loading...");
                    SceneManager.LoadScene("IntroScene");

                }
            }
            else if (SceneManager.GetActiveScene().name == "NZ" || SceneManager.GetActiveScene().name == "SA" || SceneManager.GetActiveScene().name == "SL"
                || SceneManager.GetActiveScene().name == "IND" || SceneManager.GetActiveScene().name == "ENG" || SceneManager.GetActiveScene().name == "PAK"
                || SceneManager.GetActiveScene().name == "WI" || SceneManager.GetActiveScene().name == "AUS" || SceneManager.GetActiveScene().name == "BAN"
                || SceneManager.GetActiveScene().name == "IRE" || SceneManager.GetActiveScene().name == "ZIM" || SceneManager.GetActiveScene().name == "AFG"
                || SceneManager.GetActiveScene().name == "SCO" || SceneManager.GetActiveScene().name == "UAE" || SceneManager.GetActiveScene().name == "DD"
                || SceneManager.GetActiveScene().name == "GL" || SceneManager.GetActiveScene().name == "KKR" || SceneManager.GetActiveScene().name == "KXIP"
                || SceneManager.GetActiveScene().name == "MI" || SceneManager.GetActiveScene().name == "RCB" || SceneManager.GetActiveScene().name == "RPS"
                || SceneManager.GetActiveScene().name == "SRH" || SceneManager.GetActiveScene().name == "ChallengeModePlay" || SceneManager.GetActiveScene().name == "KnockoutModePlay"
                || SceneManager.GetActiveScene().name == "PracticeModePlay")
            {
                // During play, open instructions go back to mode selection first, then the save-me
                // screen goes to GameOverScene. Otherwise b_isGamePaused decides whether the press
                // pauses or resumes, so that flag must match the real pause state.
                if (_obj.isInstructionOn)
                {
                    _obj.isInstructionOn = false;
                    ButtonHandler._obj.ModeSelectionFromGamePlay();
                }
                else if (b_isSaveMeScreen)
                {
                    // CHALLENGE MODE. WHenever user hit back on save me screen.
                    b_isSaveMeScreen = false;
                    SoundManager._obj.StopAllSounds();
                    SceneManager.LoadScene("GameOverScene");
                }
                else if (!b_isGamePaused)
                {
                    // The challenge and knockout controllers handle their own popups first: a
                    // target screen returns to mode selection, and a match-finished popup goes to
                    // game over, instead of pausing.
                    if (_obj.SelectedMode == "CWC" || _obj.SelectedMode == "IPL")
                    {
                        PlayerController._obj.PauseGame();
                    }
                    else if (_obj.SelectedMode == "CHALLENGE")
                    {
                        if (PlayerControllerChallenge._obj.isTargetScreenOn)
                        {
                            ButtonHandler._obj.ModeSelectionFromGamePlay();
                        }
                        else if (PlayerControllerChallenge._obj.isMatchFinishPopUpOn)
                        {
                            PlayerControllerChallenge._obj.ShowGameOver();
                        }
                        else
                        {
                            PlayerControllerChallenge._obj.PauseGame();
                        }
                    }
                    else if (_obj.SelectedMode == "KNOCKOUT")
                    {
                        if (PlayerControllerKnockout._obj.isMatchFinishPopUpOn)
                        {
                            PlayerControllerKnockout._obj.ShowGameOver();
                        }
                        else
                        {
                            PlayerControllerKnockout._obj.PauseGame();
                        }
                    }
                    else if (_obj.SelectedMode == "PRACTICE")
                    {
                        PlayerControllerPractice._obj.PauseGame();
                    }
                }
                else
                {

                    // The game is paused, so the back key resumes it through the controller of the
                    // same mode.
                    if (_obj.SelectedMode == "CWC" || _obj.SelectedMode == "IPL")
                    {
                        PlayerController._obj.ResumeGame();
                    }
                    else if (_obj.SelectedMode == "CHALLENGE")
                    {
                        PlayerControllerChallenge._obj.ResumeGame();
                    }
                    else if (_obj.SelectedMode == "KNOCKOUT")
                    {
                        PlayerControllerKnockout._obj.ResumeGame();
                    }
                    else if (_obj.SelectedMode == "PRACTICE")
                    {
                        PlayerControllerPractice._obj.ResumeGame();
                    }
                }
            }
            else if (SceneManager.GetActiveScene().name == "MatchSelection")
            {
                // Match selection goes back by calling the same handler the mode buttons use, so
                // the selection screen for the current mode is rebuilt.
                if (_obj.SelectedMode == "IPL")
                {
                    ButtonHandler._obj.OnIPLSelected();
                }
                else if (_obj.SelectedMode == "CWC")
                {
                    ButtonHandler._obj.OnCWCSelected();
                }
            }
            else if (SceneManager.GetActiveScene().name == "CWCTeamSelection" || SceneManager.GetActiveScene().name == "IPLTeamSelection")
            {
                SceneManager.LoadScene("ModeSelection");
            }
            else if (SceneManager.GetActiveScene().name == "ModeSelection")
            {
                _obj.ShowPreloader("Please Wait", "Loading...");
                SceneManager.LoadScene("IntroScene");

            }
            else if (SceneManager.GetActiveScene().name == "IntroScene")
            {
                // In the intro scene, nested picture screens close first, then leaderboard,
                // avatar, exit popup, promotion, daily spin and name edit. With none open, a
                // loaded interstitial is shown in place of the exit popup, so the exit popup
                // appears only when no interstitial is ready.
                if (_obj.p_isAvatarScreenOn)
                {
                    ButtonHandler._obj.AvatarScreenBack();
                }
                else if (_obj.p_isGalleryScreenOn)
                {
                    ButtonHandler._obj.GalleryScreenBack();
                }
                else if (_obj.p_isCameraScreenOn)
                {
                    ButtonHandler._obj.CameraScreenBack();
                }
                // user cant go back if he's first timer 
                else if (_obj.p_isSelectPictureScreenOn && PlayerPrefs.GetInt("IS_USER_FIRST_TIME") != 0)
                {
                    ButtonHandler._obj.PictureScreenBack();
                }
                else if (b_isLeaderboardOn)
                {
                    LeaderboardData._obj.HideLeaderboard();
                }

                else if (_obj.b_isAvatarScreenOn)
                {
                    ButtonHandler._obj.PictureFinalised("AVATAR");
                }
                else if (_obj.b_isExitPopUpOn)
                {
                    HideExitPopUp();
                }
                else if (_obj._isPromoPopup)
                {
                    IntroScenePlay._obj.HideGamePromotion();
                }
                else if (_obj.d_dailySpin)
                {
                    DailyRewards._obj.HideDailyRewards();
                }
                else if (_obj.b_editName)
                {
                    ButtonHandler._obj.HideEditName();
                }
                else if (ThirdParties.i.b_isInterstitialLoaded)
                {
                    ThirdParties.i.ShowInterstitial();
                }
                else
                {
                    ShowExitPopUp();
                }
            }
        }
    }
    /// <summary>
    /// Hides any open progress dialog before showing the new one, so only one dialog is on screen
    /// at a time.
    /// </summary>
    public void ShowPreloader(string _title, string msg)
    {

        EtceteraAndroid.hideProgressDialog();
        EtceteraAndroid.showProgressDialog(_title, msg);
        // Closes the dialog after 15 seconds in case nothing else does. HidePreloader does not
        // cancel this timer, so it still fires 15 seconds after each ShowPreloader call.
        Invoke("HidePreloader", 15f);

    }

    public void HidePreloader()
    {
        EtceteraAndroid.hideProgressDialog();

    }
    public void SetEvents() { }
    /// <summary>
    /// Resets only GAME_SCORE; the counts of balls, sixes and fours are left as they are.
    /// </summary>
    public void ResetOnReplay()
    {
        GAME_SCORE = 0;
    }

    /// <summary>
    /// A time scale of 0 stops time-scaled updates, physics and WaitForSeconds; ResumeGame sets it
    /// back to normal speed.
    /// </summary>
    public void PauseGame()
    {
        Time.timeScale = 0f;
    }
    public void ResumeGame()
    {
        Time.timeScale = 1f;
    }
    #region POP UP

    /// <summary>
    /// Moves the popup to the centre before its two children tween in, and sets b_isExitPopUpOn so
    /// the next back press in IntroScene hides it.
    /// </summary>
    public void ShowExitPopUp()
    {
        ButtonHandler._obj.ExitPopUp.SetActive(true);

        ButtonHandler._obj.ExitPopUp.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);

        _obj.b_isExitPopUpOn = true;
        SoundManager._obj.PlaySwooshSound();
        TweenX._obj.MoveObject(ButtonHandler._obj.ExitPopUp.transform.GetChild(0).gameObject, 0.5f, 0.25f);
        TweenX._obj.MoveObject(ButtonHandler._obj.ExitPopUp.transform.GetChild(1).gameObject, 0.5f, 0.25f);
    }
    /// <summary>
    /// Tweens the two children out to opposite sides in 0.15 seconds. The coroutine then parks the
    /// popup and clears the flag after the tween has ended.
    /// </summary>
    public void HideExitPopUp()
    {
        SoundManager._obj.PlaySwooshSound();
        TweenX._obj.MoveObject(ButtonHandler._obj.ExitPopUp.transform.GetChild(0).gameObject, -2f, 0.15f);
        TweenX._obj.MoveObject(ButtonHandler._obj.ExitPopUp.transform.GetChild(1).gameObject, 2f, 0.15f);

        StartCoroutine("TimeOutHideExitPopUp");
    }

    /// <summary>
    /// Waits 0.2 seconds, slightly longer than the 0.15-second exit tween, then moves the popup to
    /// y = 1800 and clears b_isExitPopUpOn. The flag stays true until then. WaitForSeconds uses
    /// scaled time, so while the time scale is 0 this step does not finish.
    /// </summary>
    IEnumerator TimeOutHideExitPopUp()
    {
        yield return new WaitForSeconds(0.2f);
        _obj.b_isExitPopUpOn = false;
        ButtonHandler._obj.ExitPopUp.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 1800f);
    }
    #endregion



    #region Save&GetImage
    /// <summary>
    /// Writes the texture as a PNG to persistentDataPath/&lt;fileName&gt;.png and stores that full
    /// path in the SAVED_IMAGE_PATH preference. File.WriteAllBytes replaces an existing file of the
    /// same name.
    /// </summary>
    public void SaveImageToResource(Texture2D _texture, string fileName)
    {
        byte[] bytes = _texture.EncodeToPNG();
        string path = Path.Combine(Application.persistentDataPath, fileName + ".png");
        PlayerPrefs.SetString("SAVED_IMAGE_PATH", path);
        File.WriteAllBytes(path, bytes);
    }
    /// <summary>
    /// Rebuilds the same path as SaveImageToResource, so the same fileName must be passed.
    /// File.ReadAllBytes throws if the file is not there.
    /// </summary>
    public Texture2D GetImageFromResource(string fileName)
    {
        string path = Path.Combine(Application.persistentDataPath, fileName + ".png");
        byte[] bytes = File.ReadAllBytes(path);
        // The 1024×1024 size is only a starting size: LoadImage resizes the texture to the
        // dimensions of the decoded image.
        Texture2D _texture = new Texture2D(1024, 1024);
        _texture.LoadImage(bytes);
        return _texture;
    }


    /// <summary>
    /// Rotates the pixels through the grid helpers and wraps the result in a sprite with a centred
    /// pivot. The new texture swaps width and height, so a 640×480 image becomes 480×640.
    /// </summary>
    public Sprite TextureToSprite(Texture2D image, string rotateDir)
    {
        // Create a new empty Texture
        Texture2D tex = new Texture2D(image.height, image.width, image.format, false);
        // Get the pixels of the old texture
        Color32[] pix = image.GetPixels32(0);
        // Rotate the pixels
        if (rotateDir == "Left")
            pix = RotateTextureGridLeft(pix, image.width, image.height);
        else if (rotateDir == "Right")
            pix = RotateTextureGridRight(pix, image.width, image.height);
        // Apply the pixels to the new texture
        tex.SetPixels32(pix);
        tex.Apply();

        // The sprite covers the whole rotated texture, using its swapped width and height.
        return Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
    }


    /// <summary>
    /// Same rotation as TextureToSprite, but returns the texture itself with no sprite wrapped
    /// around it.
    /// </summary>
    public Texture2D RotateTexture(Texture2D image, string rotateDir)
    {
        // Create a new empty Texture
        Texture2D tex = new Texture2D(image.height, image.width, image.format, false);
        // Get the pixels of the old texture
        Color32[] pix = image.GetPixels32(0);
        // Rotate the pixels
        if (rotateDir == "Left")
            pix = RotateTextureGridLeft(pix, image.width, image.height);
        else if (rotateDir == "Right")
            pix = RotateTextureGridRight(pix, image.width, image.height);
        // Apply the pixels to the new texture
        tex.SetPixels32(pix);
        tex.Apply();

        return tex;
    }


    /// <summary>
    /// Maps each source pixel (x, y) of a row-major wid×hi array to a new grid hi wide and wid
    /// tall, at column y and row wid-1-x.
    /// </summary>
    private Color32[] RotateTextureGridRight(Color32[] tex, int wid, int hi)
    {
        Color32[] ret = new Color32[wid * hi];

        for (int y = 0; y < hi; y++)
        {
            for (int x = 0; x < wid; x++)
            {
                // Example with wid = 3 and hi = 2: source pixel (0, 0) at index 0 goes to 0 +
                // (3-1-0)*2 = 4, which is column 0, row 2 of the 2-wide result.
                ret[y + (wid - 1 - x) * hi] = tex[x + y * wid];
            }
        }

        return ret;
    }
    /// <summary>
    /// The mirror mapping of RotateTextureGridRight: source (x, y) goes to column hi-1-y and row x
    /// of the hi-wide result.
    /// </summary>
    private Color32[] RotateTextureGridLeft(Color32[] tex, int wid, int hi)
    {
        Color32[] ret = new Color32[wid * hi];


        for (int y = 0; y < hi; y++)
        {
            for (int x = 0; x < wid; x++)
            {
                // Example with wid = 3 and hi = 2: source pixel (0, 0) goes to 2-1-0 + 0*2 = 1,
                // which is column 1, row 0.
                ret[hi - 1 - y + x * hi] = tex[x + y * wid];
            }
        }

        return ret;
    }
    #endregion

    #region UI_ANIMATIONS

    /// <summary>
    /// DOAnchorPosX tweens the RectTransform's anchoredPosition, so the value is relative to the
    /// element's anchors and not to world space. The element must have a RectTransform.
    /// </summary>
    public void UI_TweenX(GameObject gameObj, float _x, float _tweenTime)
    {
        gameObj.transform.GetComponent<RectTransform>().DOAnchorPosX(_x, _tweenTime);
    }

    public void UI_TweenY(GameObject gameObj, float _y, float _tweenTime)
    {
        gameObj.transform.GetComponent<RectTransform>().DOAnchorPosY(_y, _tweenTime);
    }

    public void UI_TweenXY(GameObject gameObj, float _x, float _y ,float _tweenTime)
    {
        gameObj.transform.GetComponent<RectTransform>().DOAnchorPos(new Vector2(_x,_y), _tweenTime);
    }

    /// <summary>
    /// When the tween ends, the callback is looked up by name with reflection. GetMethod(string)
    /// finds only public methods, and Invoke is given no arguments, so the target method must be
    /// public and take no parameters.
    /// </summary>
    public void UI_TweenXCallback(GameObject gameObj, float _x, float _tweenTime,object _passsedObj, string CallBackMethod)
    {
        gameObj.transform.GetComponent<RectTransform>().DOAnchorPosX(_x, _tweenTime).OnComplete(() =>
        {
            // If no public method has that name, GetMethod returns null and this line throws when
            // the tween completes; an overloaded name makes GetMethod throw an ambiguity error.
            _passsedObj.GetType().GetMethod(CallBackMethod).Invoke(_passsedObj, null);
        });
    }

    public void UI_TweenYCallback(GameObject gameObj, float _y, float _tweenTime, object _passsedObj, string CallBackMethod)
    {
        gameObj.transform.GetComponent<RectTransform>().DOAnchorPosY(_y, _tweenTime).OnComplete(() =>
        {
            _passsedObj.GetType().GetMethod(CallBackMethod).Invoke(_passsedObj, null);
        });
    }

    public void UI_TweenXYCallback(GameObject gameObj, float _x,float _y, float _tweenTime, object _passsedObj, string CallBackMethod)
    {
        gameObj.transform.GetComponent<RectTransform>().DOAnchorPos(new Vector2(_x,_y), _tweenTime).OnComplete(() =>
        {
            _passsedObj.GetType().GetMethod(CallBackMethod).Invoke(_passsedObj, null);
        });
    }
    #endregion
}
