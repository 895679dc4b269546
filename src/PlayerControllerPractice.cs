/*
 * Runs practice batting: once the instruction screen is dismissed, it bowls a ball every 3.5
 * seconds and judges each tap by where the bowled ball is at that moment. The ball type picks
 * bands of x positions for six, three and two runs in SetUpperAndLowerBound. After a judged tap,
 * Update plays the swing once the ball passes x = -1 and launches a struck ball through HitBall at
 * x = -4.015. UpdateScore folds runs and dismissals into the shared GameManager stats, saves
 * totals and the best score to PlayerPrefs, and can hold bowling while a new-best popup shows.
 * Pausing sets a shared flag at once but stops scaled time a quarter second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG;
using DG.Tweening;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class PlayerControllerPractice : MonoBehaviour
{

    /// <summary>
    /// Set in Awake so other scripts can reach the current controller; a later instance overwrites
    /// it.
    /// </summary>
    public static PlayerControllerPractice _obj;
    Animator animator;
    /// <summary>
    /// b_CanPlayShot allows one judged tap per delivery: ThrowBall sets it and the first tap clears
    /// it, whether hit or miss. b_ShotPlayed stays true from a judged hit until the ball reaches
    /// the launch point.
    /// </summary>
    private bool b_GamePause, b_ShotPlayed, b_GameResumed = true, b_CanPlayShot = true;
    public bool b_IsGameOver;
    bool b_isHighScoreshowed, b_isPopUp, b_HitAnimPlayed, b_isGameStarted;
    public Animator FourAnimation, SixAnimation;

    public float Ball_Pitch_Time;
    float Ball_Throw_Time, Ball_Hit_Time;
    public float Ball_Hit_Lower_Bound, Ball_Hit_Upper_Bound;
    /// <summary>
    /// Written only when a tap falls inside the hit range, and read by HitBall; any value other
    /// than "Six" or "Three" launches on the two-run trajectory.
    /// </summary>
    string BallHitType = string.Empty;
    /// <summary>
    /// 1 to 5, chosen per delivery in ThrowBall; it selects the hit bands in SetUpperAndLowerBound.
    /// </summary>
    public int Ball_Number;
    float RotationSpeed = .15f, X_Speed = .005f, Y_Speed = .05f;
    float Ball_Distance;
    int GAME_SCORE, WICKETS_FALLEN;
    /// <summary>
    /// Vertical launch forces for HitBall, with one entry picked at random per hit. The horizontal
    /// force is always 1000, so a higher entry gives a steeper arc.
    /// </summary>
    int[] sixHitYForce = new int[] { 480, 520, 560, 600, 640, 680, 720, 760 };
    int[] ThreeHitYForce = new int[] { 300, 340, 380, 420 };
    int[] TwoHitYForce = new int[] { 0, 40, 80, 120, 160, 200, 240, 270 };
    Vector2 perfectHItTime;
    public Camera _cam;
    public GameObject[] ballObject_Bowl;
    GameObject ballInstance_Bowl, gameBg;
    public GameObject ballObject_Bat;
    public GameObject scoreText, ballsText, bestScoreText, HighScore_popup, pauseScreen, SoundHandler;
    public GameObject RunsText;
    bool b_IsBallAppered;
    int _countDownCounter = 12, _imgIndex = 5;
    /// <summary>
    /// ShotRange is set to -1 on each tap and is the x position at which Update starts the swing
    /// animation.
    /// </summary>
    float ShotRange, maxValue = 22f;
    int direction = -1;
    GameObject handPosition;
    public int FREE_HIT_SIX_COUNT;
    /// <summary>
    /// Set by ResumeGame so the next Update returns early, which keeps the tap on the resume button
    /// from being read as a shot.
    /// </summary>
    bool b_isResuming = false;
    /// <summary>
    /// Per-ball bands of x positions where a tap counts as a hit. Each band's max equals the next
    /// band's min, so the three bands tile one continuous range.
    /// </summary>
    float Ball_minX_Six, Ball_maxX_Six, Ball_maxX_Three, Ball_minX_Three, Ball_maxX_Two, Ball_minX_Two;
    /// <summary>
    /// range1 holds the last 50-run bucket seen by CheckMileStones.
    /// </summary>
    int range,range1;
    string FirstDigit, SecondDigit, ThirdDigit, FourthDigit, FifthDigit, SixthDigit;
    string LeaderBoardID;
    float value,minValue;

    public bool b_isCaught;
    /// <summary>
    /// Added to alongside GAME_SCORE in UpdateScore and passed to ACH_SingleWicketScore; this class
    /// never resets it.
    /// </summary>
    public int TEMP_SCORE;

    public GameObject CountDownObj,SplitCountDown;
    /// <summary>
    /// True while the new-best popup is on screen; PauseGame refuses to pause then.
    /// </summary>
    bool isHighScorePopupOn = false;
    bool is_Score_Bonus = false;
    bool isBestScore = false;
    public GameObject InstructionScreen;

    void Awake()
    {
        _obj = this;
        GameManager._obj.HidePreloader();
        // Speed 0 holds the countdown animation still.
        CountDownObj.GetComponent<Animator>().speed = 0;
        Time.timeScale = 1;
        GameManager._obj.isInstructionOn = true;
        SoundManager._obj.StopIntroMusic();
		ResetCurrentStats();
        GameManager._obj.isCountDownOn = true;
        GameManager._obj.WICKETS_SELECTED = 1;
        InstructionScreen.transform.GetComponent<RectTransform>().DOScale(new Vector2(1.0f, 1.0f), .5f).SetEase(Ease.OutBack);
        isBestScore = false;
        GameManager._obj.BALLS_FACED = 0;
        GameManager._obj.SIX_COUNT = 0;
        GameManager._obj.FOUR_COUNT = 0;
        GameManager._obj.TOTAL_SIX_COUNT = 0;
        GameManager._obj.TOTAL_FOUR_COUNT = 0;
        // World-space position of the top-right screen corner; the runs containers below are
        // placed 1.12 units in from its x.
        GameManager._obj.SCREEN_SIZE = _cam.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));
        // Counts plays toward an interstitial ad but never past interstitialFrequency. For
        // example, with a frequency of 3 the count goes 1, 2, 3 and then stays at 3.
        GameManager._obj.gamePlayCount ++;
        if(GameManager._obj.gamePlayCount > ThirdParties.i.interstitialFrequency)
        {
            GameManager._obj.gamePlayCount = ThirdParties.i.interstitialFrequency;
        }
        GameManager._obj.b_isGamePaused = false;
        CountDownObj.SetActive(true);
        SplitCountDown.SetActive(false);
        FourAnimation.transform.gameObject.SetActive(false);
        SixAnimation.transform.gameObject.SetActive(false);
        if (GameManager._obj.b_nightMode)
        {
            gameBg = GameObject.Find("inGameBg"); ;
            gameBg.GetComponent<SpriteRenderer>().sprite = GameManager._obj.PRACTICE_GameBG;
        }
        // A value of 0 shows the banner only on devices whose memory exceeds Ram_Size with
        // is_2GB_BannerActive equal to 1, and hides it otherwise. A value of 1 always shows it.
        // Any other value leaves the banner as it is.
        if (ThirdParties.i.isBannerActiveIngame == 0){
            if (SystemInfo.systemMemorySize > ThirdParties.i.Ram_Size && ThirdParties.i.is_2GB_BannerActive == 1){
                ThirdParties.i.ShowBanner();
            }else{
                ThirdParties.i.HideBanner();
            }
        } else if (ThirdParties.i.isBannerActiveIngame == 1){
            ThirdParties.i.ShowBanner();
        }
        SoundManager._obj.soundHandler = SoundHandler;
        SoundManager._obj.toggleSoundButton();
        // Keeps the screen awake during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.targetFrameRate = 300;
        GameObject runs_container = GameObject.Find("Runs_container");
        runs_container.transform.position = new Vector3(GameManager._obj.SCREEN_SIZE.x - 1.12f, 0, 0);
        Runs_container_new.transform.position = new Vector3(GameManager._obj.SCREEN_SIZE.x - 1.12f, 0, 0);
        ballsText.GetComponent<Text>().text = "Balls : " + GameManager._obj.BALLS_FACED.ToString();
    }

    public void HideInstruction()
    {
        // The start sequence runs only when the shrink tween completes, so the countdown objects
        // stay hidden until the instruction panel is gone.
        InstructionScreen.transform.DOScale(0, .5f).SetEase(Ease.InBack).OnComplete(() =>
        {
            GameManager._obj.isInstructionOn = false;
            SplitCountDown.SetActive(false);
            CountDownObj.SetActive(false);
            StartCoroutine("LetsStart");
        });
    }

    public void HideLetsPlay()
    {
        SplitCountDown.SetActive(true);
        CountDownObj.SetActive(false);
        // Started by name, as in HideInstruction.
        StartCoroutine("LetsStart");
    }

    /// <summary>
    /// Releases the batter animator that Start froze in playback mode, opens input in Update, and
    /// begins bowling: the first ball comes 2 seconds later, then one every 3.5 seconds.
    /// </summary>
    IEnumerator LetsStart()
    {
        SoundManager._obj.PlaySwooshSound();
        yield return new WaitForSeconds(.65f);
        animator.StopPlayback();
        b_isGameStarted = true;
        InvokeRepeating("ThrowBall", 2, 3.5f);
    }

    void Start()
    {
        is_Score_Bonus = false;
        if (ThirdParties.i.interstitialFrequency == 1)
        {
            ThirdParties.i.RequestInterstitial();
        }
        ThirdParties.i.FlurryGALogEvent("Practice Mode Started");
        LeaderBoardID = ThirdParties.i.leaderboardID_PracticeMode;
        HighScore_popup.SetActive(false);
        animator = GetComponent<Animator>();
        // Playback mode keeps the batter still until LetsStart calls StopPlayback.
        animator.StartPlayback();
        // Zero runs and no wicket: this draws the score and best-score texts and reports the score
        // without changing any total.
        UpdateScore(0, 0);
    }

    void Update()
    {

        // Skips exactly one frame after a resume.
        if (b_isResuming == true)
        {
            b_isResuming = !b_isResuming;
            return;
        }

        if (GameManager._obj.b_isGamePaused)
        {
            return;
        }

        if (b_IsGameOver || b_isPopUp == true)
        {
            return;
        }

        // A tap that lands on the pause button selects it; returning here keeps that tap from also
        // swinging.
        if (EventSystem.current.currentSelectedGameObject != null)
        {
            if (EventSystem.current.currentSelectedGameObject.name == "pauseBtn")
            {
                return;
            }
        }

        if (Input.GetKeyDown(KeyCode.Mouse0) && b_CanPlayShot)
        {

            // Taps before LetsStart has finished are ignored.
            if (!b_isGameStarted)
            {
                return;
            }

            if (!b_ShotPlayed && ballInstance_Bowl)
            {

                b_HitAnimPlayed = false;

                // The bands depend on the ball type chosen for this delivery in ThrowBall.
                SetUpperAndLowerBound(Ball_Number);
                b_CanPlayShot = false;

                Ball_Hit_Time = Time.time - Ball_Throw_Time;
                StopAllAnimations();
                ShotRange = -1;
                b_ShotPlayed = true;

                // The outer test is the union of the three bands. For example, with ball 1 a tap
                // when the ball is at x = 0.3 falls in (0.1, 0.5] and scores as Three, x = 1.0
                // scores as Six, and x = 1.5 or -0.9 is a miss.
                if (ballInstance_Bowl.transform.position.x <= Ball_maxX_Six && ballInstance_Bowl.transform.position.x > Ball_minX_Two)
                {
                    if (ballInstance_Bowl.transform.position.x <= Ball_maxX_Six && ballInstance_Bowl.transform.position.x > Ball_minX_Six)
                    {
                        BallHitType = "Six";
                    }
                    else if (ballInstance_Bowl.transform.position.x <= Ball_maxX_Three && ballInstance_Bowl.transform.position.x > Ball_minX_Three)
                    {
                        BallHitType = "Three";
                    }
                    else if (ballInstance_Bowl.transform.position.x <= Ball_maxX_Two && ballInstance_Bowl.transform.position.x > Ball_minX_Two)
                    {
                        BallHitType = "Two";
                    }
                }
                else
                {
                    // A miss clears the shot flag, but b_CanPlayShot stays false, so no second tap
                    // is judged for this ball.
                    b_ShotPlayed = false;
                    Invoke("BallMissed", .05f);
                }
            }
        }

        // After a judged tap, Update tracks the ball: it swings once the ball reaches x = -1, then
        // launches the hit at x = -4.015.
        if (b_ShotPlayed && ballInstance_Bowl)
        {
            if (ballInstance_Bowl.transform.position.x <= ShotRange && !b_HitAnimPlayed)
            {
                b_HitAnimPlayed = true;
                StopAllAnimations();
                animator.SetBool("hitBall", true);
            }
            if ((bool)ballInstance_Bowl)
            {
                if (ballInstance_Bowl.transform.position.x <= -4.015f && b_ShotPlayed)
                {
                    SoundManager._obj.PlayBallHitSound();
                    // Cleared before HitBall so the launch happens only once per shot.
                    b_ShotPlayed = false;
                    HitBall();
                }
            }
        }
    }

    public GameObject Runs_container_new;
    /// <summary>
    /// Takes the runs for a ball and 1 for a dismissal. A dismissal closes the current individual
    /// innings: its runs go to the milestone counts and the per-match list, and the innings runs
    /// and ball count restart at zero. Every call also reports the score to the leaderboard and
    /// refreshes the runs and best texts.
    /// </summary>
    public void UpdateScore(int score, int wickets)
    {
        GameManager._obj._currentStats.s_highestindividualruns += score;

        if (wickets == 1)
        {
            // The runs for this ball are added before this point, so an out ball's runs count
            // toward the innings being closed.
            Calculate_100_50_30(GameManager._obj._currentStats.s_highestindividualruns);
            GameManager._obj._playedBalls = 0;
            GameManager._obj.s_highestIndividualScoreContainer.Add(GameManager._obj._currentStats.s_highestindividualruns);
            GameManager._obj._currentStats.s_totaloutcounter += 1;
            GameManager._obj._currentStats.s_highestindividualruns = 0;
        }

        // Only 4 and 6 update the boundary counts and show the crowd; other run values just add to
        // the score.
        if(score == 4)
        {
            GameManager._obj._currentStats.s_totalfours += 1;
			ShowCrowdAnimation(score);
        }
		else if (score == 6)
		{
			GameManager._obj._currentStats.s_totalsixes += 1;
			ShowCrowdAnimation(score);
		}
        GAME_SCORE += score;
        TEMP_SCORE += score;

        GameManager._obj.ACH_SingleWicketScore(TEMP_SCORE);
        GameManager._obj.TOTAL_GAME_SCORE += score;
        // Persisted on every call, even for zero runs.
        PlayerPrefs.SetInt("TOTAL_GAME_SCORE", GameManager._obj.TOTAL_GAME_SCORE);

        if (GameManager._obj.TOTAL_GAME_SCORE >= 10000)
        {
            GameManager._obj.ACH_TotalScore();
        }

        CheckMileStones(50);
        GameManager._obj.GAME_SCORE = GAME_SCORE;
        GameManager._obj.ACH_GameScore();

        // Game over stops bowling and freezes the batter; Awake sets WICKETS_SELECTED to 1.
        if (WICKETS_FALLEN >= GameManager._obj.WICKETS_SELECTED)
        {
            GameManager._obj._currentStats.s_totalRuns = GameManager._obj.GAME_SCORE;
            GameManager._obj._currentStats.s_ballFaced = GameManager._obj.BALLS_FACED;
            // The highest individual innings of this match, taken from the list filled on each
            // dismissal.
            GameManager._obj._currentStats.s_highestindividualruns = Mathf.Max(GameManager._obj.s_highestIndividualScoreContainer.ToArray());

            b_IsGameOver = true;
            CancelInvoke("ThrowBall");
            animator.StartPlayback();
            // Only the highest tier passed is reported. For example, 75 runs reports entry 23
            // alone, and 10 or fewer runs reports none.
            if (GAME_SCORE > 100)
            {
                ThirdParties.i.ReportAchievements(GameManager._obj.ACH_ID[24], GameManager._obj.ACH_LIST[24], GameManager._obj.ACH_POINTS[24]);
            }
            else if (GAME_SCORE > 50)
            {
                ThirdParties.i.ReportAchievements(GameManager._obj.ACH_ID[23], GameManager._obj.ACH_LIST[23], GameManager._obj.ACH_POINTS[23]);
            }
            else if (GAME_SCORE > 20)
            {
                ThirdParties.i.ReportAchievements(GameManager._obj.ACH_ID[22], GameManager._obj.ACH_LIST[22], GameManager._obj.ACH_POINTS[22]);
            }
            else if (GAME_SCORE > 10)
            {
                ThirdParties.i.ReportAchievements(GameManager._obj.ACH_ID[21], GameManager._obj.ACH_LIST[21], GameManager._obj.ACH_POINTS[21]);
            }
            StartCoroutine(ShowScore());
        }

        scoreText.GetComponent<Text>().text = "RUNS : " + GAME_SCORE.ToString();
        // PlayerPrefs.GetInt returns 0 when the key is absent, so any positive score beats an
        // empty record.
        if (GAME_SCORE > PlayerPrefs.GetInt("practice_mode"))
        {
            // The popup shows only the first time the best is beaten; later runs only update the
            // stored best.
            if (!b_isHighScoreshowed)
            {
                SoundManager._obj.PlayMileStoneSound();
                b_isPopUp = true;
                b_isHighScoreshowed = true;

                if (is_Score_Bonus)
                {
                    HighScore_popup.transform.FindChild("BonusRunsDetails").GetComponent<Text>().text = "Bonus " + GameManager._obj._prizeType + " Runs Added to your score";
                }
                else
                {
                    HighScore_popup.transform.FindChild("BonusRunsDetails").GetComponent<Text>().text = string.Empty;
                }
                isHighScorePopupOn = true;
                HighScore_popup.SetActive(true);
                HighScore_popup.transform.GetChild(0).transform.DOScaleX(1, .5f).SetEase(Ease.OutBack);
                isBestScore = true;
                // Bowling stops until HS_PopUpHidden restarts it. b_isPopUp also blocks input in
                // Update and any ThrowBall call already scheduled.
                CancelInvoke("ThrowBall");
                Invoke("HS_PopupNormal", 2f);
            }
            PlayerPrefs.SetInt("practice_mode", GAME_SCORE);
        }
        ThirdParties.i.ReportScoreFunc(GAME_SCORE, LeaderBoardID);
        bestScoreText.GetComponent<Text>().text = "Best : " + PlayerPrefs.GetInt("practice_mode").ToString();

    }

    IEnumerator ShowScore()
    {
        yield return new WaitForSeconds(1.0f);
    }

    void KnockOutScoreShown()
    {
        if (isBestScore)
        {
        }
    }

    /// <summary>
    /// Plays a sound whenever the score enters a new multiple of intervalValue. With 50, moving
    /// from 48 to 52 runs changes the bucket from 0 to 1 and plays it, while 52 to 56 does not. A
    /// jump across two multiples plays the sound once.
    /// </summary>
    void CheckMileStones(int intervalValue)
    {
        if(range1 != GAME_SCORE/intervalValue)
        {
            SoundManager._obj.PlayMileStoneSound();
        }
        range1 = GAME_SCORE/intervalValue;
    }

    /// <summary>
    /// Puts a finished innings in one tier: 100 or more, 50 to 99, or 30 to 49; an innings below 30
    /// counts nowhere. Hundreds and fifties also log the balls the innings took, read from
    /// _playedBalls before UpdateScore resets it.
    /// </summary>
    void Calculate_100_50_30(int _individualScore)
    {
        if (_individualScore >= 100)
        {
            GameManager._obj.s_lowestHundredBallContainer.Add(GameManager._obj._playedBalls);
            GameManager._obj._currentStats.s_totalhundreds += 1;
            GameManager._obj._currentStats.s_totalfifties += 0;
            GameManager._obj._currentStats.s_totalthirties += 0;
        }
        else if (_individualScore >= 50 && _individualScore < 100)
        {
            GameManager._obj.s_lowestFiftyBallContainer.Add(GameManager._obj._playedBalls);
            GameManager._obj._currentStats.s_totalhundreds += 0;
            GameManager._obj._currentStats.s_totalfifties += 1;
            GameManager._obj._currentStats.s_totalthirties += 0;
        }
        else if (_individualScore >= 30 && _individualScore < 50)
        {
            GameManager._obj._currentStats.s_totalhundreds += 0;
            GameManager._obj._currentStats.s_totalfifties += 0;
            GameManager._obj._currentStats.s_totalthirties += 1;
        }
    }

    /// <summary>
    /// Shrinks the popup, then hands over to HS_PopUpHidden, which resumes bowling with the first
    /// ball 1 second later.
    /// </summary>
    void HS_PopupNormal()
    {
        HighScore_popup.transform.GetChild(0).transform.DOScaleX(0, .5f).SetEase(Ease.InBack).OnComplete(() =>
        {
            HS_PopUpHidden();
        });
    }

    void HS_PopUpHidden()
    {
        b_isPopUp = false;
        InvokeRepeating("ThrowBall", 1, 3.5f);
        HighScore_popup.SetActive(false);
        isHighScorePopupOn = false;
    }

    public void ShowGameOver()
    {
        GameManager._obj.ShowPreloader("Match Finish", "Loading Match Result");
        SoundManager._obj.StopAllSounds();
        SceneManager.LoadScene("GameOverScene");
    }

    /// <summary>
    /// The bands for ball types 3, 4 and 5 are identical. Any number outside 1 to 5 leaves the
    /// previous bands in place.
    /// </summary>
    void SetUpperAndLowerBound(int ballNumber)
    {
        switch (ballNumber)
        {
            case 1:
                Ball_maxX_Six = 1.3f;
                Ball_minX_Six = .5f;
                Ball_maxX_Three = .5f;
                Ball_minX_Three = .1f;
                Ball_maxX_Two = .1f;
                Ball_minX_Two = -.8f;
                break;
            case 2:
                Ball_maxX_Six = 2.3f;
                Ball_minX_Six = 1.5f;
                Ball_maxX_Three = 1.5f;
                Ball_minX_Three = 1.1f;
                Ball_maxX_Two = 1.1f;
                Ball_minX_Two = .4f;
                break;
            case 3:
                Ball_maxX_Six = 2.25f;
                Ball_minX_Six = 1.45f;
                Ball_maxX_Three = 1.45f;
                Ball_minX_Three = 1.05f;
                Ball_maxX_Two = 1.05f;
                Ball_minX_Two = -.15f;
                break;
            case 4:
                Ball_maxX_Six = 2.25f;
                Ball_minX_Six = 1.45f;
                Ball_maxX_Three = 1.45f;
                Ball_minX_Three = 1.05f;
                Ball_maxX_Two = 1.05f;
                Ball_minX_Two = -.15f;
                break;
            case 5:
                Ball_maxX_Six = 2.25f;
                Ball_minX_Six = 1.45f;
                Ball_maxX_Three = 1.45f;
                Ball_minX_Three = 1.05f;
                Ball_maxX_Two = 1.05f;
                Ball_minX_Two = -.15f;
                break;
        }
    }

    /// <summary>
    /// Runs through InvokeRepeating every 3.5 seconds. Each call readies the batter and input,
    /// picks a ball type, counts the ball as faced and spawns the bowled ball at x = 9.5, replacing
    /// the previous ball reference.
    /// </summary>
    void ThrowBall()
    {
        if (b_isPopUp)
        {
            return;
        }

        GameManager._obj._lastBallDot = true;
        b_IsBallAppered = false;
        b_CanPlayShot = true;
        ResetPlayer();
        Ball_Throw_Time = Time.time;

        // The int overload excludes the upper bound, so the ball type is 1 to 5; it is shared
        // through GameManager as well.
        Ball_Number = UnityEngine.Random.Range(1, 6);
        GameManager._obj.BALL_NUMBER = Ball_Number;
        GameManager._obj.BALLS_FACED++;
        GameManager._obj._playedBalls++;

        b_isCaught = false;
        ballInstance_Bowl = Instantiate(ballObject_Bowl[0], new Vector3(9.5f, -1.2f, 0), Quaternion.identity);

        // The on-screen balls count catches up 1.25 seconds after release, although BALLS_FACED
        // has already been raised.
        DOVirtual.DelayedCall(1.25f, () =>
        {
            ballsText.GetComponent<Text>().text = "Balls : " + GameManager._obj.BALLS_FACED.ToString();
        });

        if (GameManager._obj._freeHitShot == true)
        {
            Invoke("BallThrowComplete", 1.5f);
        }
    }

    /// <summary>
    /// On a miss, this resets SIX_COUNT and FOUR_COUNT, plays the swing, and returns the batter to
    /// the normal pose half a second later.
    /// </summary>
    void BallMissed()
    {
        GameManager._obj.SIX_COUNT = 0;
        GameManager._obj.FOUR_COUNT = 0;
        StopAllAnimations();
        animator.SetBool("hitBall", true);
        Invoke("ResetPlayer", .5f);
    }

    void HitBall()
    {
        if (ballInstance_Bowl)
        {
            // Spawned at the bowled ball's position so the struck ball continues from where the
            // bat met it.
            GameObject ballHit = Instantiate(ballObject_Bat, ballInstance_Bowl.transform.position, Quaternion.identity);
            ballHit.name = "ballHit";

            if (BallHitType == "Six")
            {
                ballHit.transform.GetChild(0).gameObject.SetActive(true);
                // Range(0, Length) on ints returns any index from 0 to Length - 1.
                int R = UnityEngine.Random.Range(0, sixHitYForce.Length);
                ballHit.GetComponent<Rigidbody2D>().AddForce(new Vector2(1000, sixHitYForce[R]));
            }
            else if (BallHitType == "Three")
            {
                int R = UnityEngine.Random.Range(0, ThreeHitYForce.Length);
                ballHit.GetComponent<Rigidbody2D>().AddForce(new Vector2(1000, ThreeHitYForce[R]));
            }
            else
            {
                int R = UnityEngine.Random.Range(0, TwoHitYForce.Length);
                ballHit.GetComponent<Rigidbody2D>().AddForce(new Vector2(1000, TwoHitYForce[R]));
            }
            // Dropping the reference stops Update's ball tracking until ThrowBall spawns the next
            // ball.
            Destroy(ballInstance_Bowl.gameObject);
            ballInstance_Bowl = null;
            Invoke("ResetPlayer",.7f);
        }
    }

    void ResetPlayer()
    {
        StopAllAnimations();
        animator.SetBool("normal", true);
    }

    /// <summary>
    /// Clears all three state bools so that setting one afterwards leaves only that state active.
    /// </summary>
    public void StopAllAnimations()
    {
        animator.SetBool("startHit", false);
        animator.SetBool("hitBall", false);
        animator.SetBool("normal", false);
    }

    public void PauseAnimator()
    {
        if (b_GamePause)
        {
            animator.StartPlayback();
        }
    }

    public void ResumeAnimator()
    {
        if (b_GameResumed)
        {
            animator.StopPlayback();
        }
    }

    /// <summary>
    /// Leaving the app pauses the game, except while the instruction screen is up.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            if (!GameManager._obj.isInstructionOn)
            {
                PauseGame();
            }
        }
    }

    /// <summary>
    /// Undoes PauseGame. Stopping PauseAll by name cancels a pending freeze when the resume comes
    /// within 0.25 seconds of pausing; timeScale is then set back to 1 either way.
    /// </summary>
    public void ResumeGame()
    {
        b_isResuming = true;

        GameManager._obj.b_isGamePaused = false;
        StopCoroutine("PauseAll");
        Time.timeScale = 1;
        SoundManager._obj.PlaySwooshSound();
        pauseScreen.SetActive(false);
        SoundHandler.SetActive(false);
        AudioListener.pause = false;
        // Slides the two pause panels back off in opposite directions.
        TweenX._obj.MoveObject(pauseScreen.transform.GetChild(1).transform.gameObject, 2.0f, 0.25f);
        TweenX._obj.MoveObject(pauseScreen.transform.GetChild(2).transform.gameObject, -2.0f, 0.25f);
    }

    public void PauseGame()
    {
        // Pausing is refused after game over or while the new-best popup shows.
        if (b_IsGameOver || isHighScorePopupOn)
        {
            return;
        }
        GameManager._obj.b_isGamePaused = true;
        // Started by name so ResumeGame can stop it.
        StartCoroutine("PauseAll");
        SoundManager._obj.PlaySwooshSound();
        TweenX._obj.MoveObject(pauseScreen.transform.GetChild(1).transform.gameObject, .5f, 0.25f);
        TweenX._obj.MoveObject(pauseScreen.transform.GetChild(2).transform.gameObject, .5f, 0.25f);
        SoundManager._obj.soundHandler = SoundHandler;
        SoundManager._obj.toggleSoundButton();
        AudioListener.pause = true;
        SoundHandler.SetActive(true);
        pauseScreen.SetActive(true);
    }

    /// <summary>
    /// Waits 0.25 seconds of scaled time, the length of the pause panel tweens, before stopping
    /// scaled time.
    /// </summary>
    IEnumerator PauseAll()
    {
        yield return new WaitForSeconds(0.25f);
        Time.timeScale = 0;

    }

    /// <summary>
    /// Shows the six or four crowd animation and hides both 1.2 seconds later; any other run type
    /// only schedules the hide.
    /// </summary>
    public void ShowCrowdAnimation(int RunType)
    {
        if (RunType == 6)
            SixAnimation.transform.gameObject.SetActive(true);
        else if (RunType == 4)
            FourAnimation.transform.gameObject.SetActive(true);
        Invoke("StopCrowdAnimation", 1.2f);
    }

    public void StopCrowdAnimation()
    {
        FourAnimation.transform.gameObject.SetActive(false);
        SixAnimation.transform.gameObject.SetActive(false);
    }

	/// <summary>
	/// Starts a fresh match record: a new list for individual scores, one more match counted, and
	/// every per-match total and milestone flag cleared.
	/// </summary>
	private void ResetCurrentStats()
	{
		GameManager._obj.s_highestIndividualScoreContainer = new List<int>();
		GameManager._obj._currentStats.s_totalmatches += 1;
		GameManager._obj._currentStats.s_totalRuns = 0;
		GameManager._obj._currentStats.s_ballFaced = 0;
		GameManager._obj._currentStats.s_totaloutcounter = 0;
		GameManager._obj._currentStats.s_highestindividualruns = 0;
		GameManager._obj._currentStats.s_totalhundreds = 0;
		GameManager._obj._currentStats.s_ballsforhundred = 0;
		GameManager._obj._currentStats.s_totalfifties = 0;
		GameManager._obj._currentStats.s_ballsforfifty = 0;
		GameManager._obj._currentStats.s_totalthirties = 0;
		GameManager._obj._currentStats.s_totalsixes = 0;
		GameManager._obj._currentStats.s_totalfours = 0;
		GameManager._obj._currentStats.s_catchout = 0;
		GameManager._obj._currentStats.s_bowledout = 0;

		GameManager._obj.is_100_Crossed = false;
        GameManager._obj.is_50_Crossed = false;
        GameManager._obj.is_30_Crossed = false;
	}
}
