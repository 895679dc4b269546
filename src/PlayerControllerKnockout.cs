/*
 * Runs one knockout batting match: it sets up the scene and counters, bowls a ball every few
 * seconds, scores each tap by where the ball is at that moment, and ends the match on the first
 * wicket. Awake resets stats and freezes the countdown. HideInstruction restarts the countdown,
 * and HideLetsPlay then LetsStart begin the repeating ThrowBall. Update reads the tap position
 * into a six, three or two band, then later spawns the struck ball through HitBall. UpdateScore
 * keeps the totals and the best score in GameManager and PlayerPrefs. It drives the high-score
 * popup, which stops and restarts bowling, and the end-of-match score screen.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class PlayerControllerKnockout : MonoBehaviour
{
	/// <summary>
	/// Singleton handle, set in Awake, so other scripts and OnApplicationPause can reach the active
	/// controller.
	/// </summary>
	public static PlayerControllerKnockout _obj;
	Animator animator;
	public Animator CrowdAnimation;
	public Animator FourAnimation;
	public Animator SixAnimation;
	public Animator OutAnimation;
	public Text wicket_text;
	public Camera _cam;
	public GameObject[] ballObject_Bowl;
	GameObject ballInstance_Bowl;
	public GameObject ballObject_Bat;
	GameObject gameBg;
	

	public GameObject scoreText;
	public GameObject ballsText;
	public GameObject bestScoreText;
	public GameObject wicketsLeftText;
    public GameObject HighScore_popup;

	bool b_GamePause;
	bool b_GameResumed = true;

	bool b_ShotPlayed;
	bool b_CanPlayShot = true;
    public bool b_IsGameOver = false;
    private bool isHighScorePopupOn;
    public GameObject pauseScreen;
	public GameObject SoundHandler;
	/// <summary>
	/// Vertical forces picked at random for the struck ball in HitBall; each is paired with a
	/// horizontal force of 1000, so a six rises far higher than a two.
	/// </summary>
	int[] sixHitYForce = { 480, 520, 560, 600, 640, 680, 720, 760 };
	int[] ThreeHitYForce = { 300, 340, 380, 420 };
	int[] TwoHitYForce = { 0, 40, 80, 120, 160, 200, 240, 270 };

	public float Ball_Pitch_Time;
	string BallHitType = string.Empty;

	public GameObject Runs_container_new;

    #region EXTRAS
    float RotationSpeed=0.15f;
    float X_Speed = 0.005f;
    float Y_Speed = 0.05f;
    bool b_isHighScoreshowed;
    bool b_isPopUp;
    bool b_HitAnimPlayed;
    bool b_isGameStarted;
    float maxValue=22.0f;
    int direction = -1;
    #endregion

	void Awake ()
	{
		_obj = this;
        GameManager._obj.HidePreloader();
        // The countdown animator is frozen at speed 0 until HideInstruction finishes closing the
        // instruction screen.
        CountDownObj.GetComponent<Animator>().speed = 0;
        Time.timeScale = 1;
        isMatchFinishPopUpOn = false;
        GameManager._obj.isInstructionOn = true;
        SoundManager._obj.StopIntroMusic();
        // Must run before the stats below are used, because it also replaces the per-batter score
        // list that UpdateScore appends to.
        ResetCurrentStats();
	    // World position of the top-right screen corner; the runs panels and the catching hand are
	    // placed relative to its x.
	    GameManager._obj.SCREEN_SIZE = _cam.ScreenToWorldPoint (new Vector2 (Screen.width, Screen.height));
        GameManager._obj.isCountDownOn = true;
		// With one wicket selected, the first wicket in UpdateScore ends the match.
		GameManager._obj.WICKETS_SELECTED = 1;
        ScoreScreen.transform.GetComponent<RectTransform>().DOScale(0, 0);
        InstructionScreen.transform.GetComponent<RectTransform>().DOScale(new Vector2(1, 1), 0.5f).SetEase(Ease.OutBack);
        isBestScore = false;

		GameManager._obj.BALLS_FACED = 0;
		GameManager._obj.SIX_COUNT = 0;
		GameManager._obj.FOUR_COUNT = 0;
		GameManager._obj.TOTAL_SIX_COUNT = 0;
		GameManager._obj.TOTAL_FOUR_COUNT = 0;
        GameManager._obj.gamePlayCount++;
        // Clamps the play counter so it never grows past the interstitial frequency, e.g. with
        // frequency 3 it stays at 3 on every later play.
        if (GameManager._obj.gamePlayCount > ThirdParties.i.interstitialFrequency)
            GameManager._obj.gamePlayCount = ThirdParties.i.interstitialFrequency;
     
        GameManager._obj.b_isGamePaused = false;
        CountDownObj.SetActive(true);
	    SplitCountDown.SetActive(false);
		FourAnimation.transform.gameObject.SetActive (false);
		SixAnimation.transform.gameObject.SetActive (false);
		OutAnimation.transform.gameObject.SetActive (false);
        if (GameManager._obj.b_nightMode)
        {
            GameObject inGameBg = GameObject.Find("inGameBg");
            inGameBg.GetComponent<SpriteRenderer>().sprite = GameManager._obj.KNOCKOUT_GameBG;
        }
     
        // Banner mode 0 shows the banner only when device RAM exceeds Ram_Size and the 2GB flag is
        // 1, otherwise hides it; mode 1 always shows it; any other value leaves the banner
        // untouched.
        if (ThirdParties.i.isBannerActiveIngame == 0)
        {
            if (SystemInfo.systemMemorySize > ThirdParties.i.Ram_Size && ThirdParties.i.is_2GB_BannerActive == 1)
            {
                ThirdParties.i.ShowBanner();
            }
            else
            {
                ThirdParties.i.HideBanner();
            }

        }
        else if (ThirdParties.i.isBannerActiveIngame == 1)
            ThirdParties.i.ShowBanner();

        SoundManager._obj.soundHandler = SoundHandler;
		SoundManager._obj.toggleSoundButton ();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Application.targetFrameRate = 300;

        GameObject Runs_container = GameObject.Find("Runs_container");
        Runs_container.transform.position = new Vector3(GameManager._obj.SCREEN_SIZE.x - 1.12f, 0, 0);
        Runs_container_new.transform.position = new Vector3(GameManager._obj.SCREEN_SIZE.x - 1.12f, 0, 0);

        // Score-screen buttons stay hidden until KnockOutScoreShown or ShowRubberStamp decides
        // which ones to offer.
        ScoreScreen.transform.FindChild("MenuBtn").gameObject.SetActive(false);
        ScoreScreen.transform.FindChild("OkBtn").gameObject.SetActive(false);
        ScoreScreen.transform.FindChild("ReplayBtn").gameObject.SetActive(false);
	}

    public void HideInstruction()
    {
        // Countdown sound and animation start only once the shrink tween completes, so they don't
        // overlap the closing screen.
        InstructionScreen.transform.DOScale(0, 0.5f).SetEase(Ease.InBack).OnComplete(delegate
        {
            CountDownObj.GetComponent<Animator>().speed = 1;
            GameManager._obj.isInstructionOn = false;
            SoundManager._obj.PlayCountDownSound();
        });
    }
    public void HideLetsPlay()
    {
        TweenHand._obj.StartHandMove();
        SplitCountDown.SetActive(true);
        CountDownObj.SetActive(false);
        // Started by name so it runs as a coroutine after the split countdown appears.
        StartCoroutine("LetsStart");
    }
    IEnumerator LetsStart()
    {
        SoundManager._obj.PlaySwooshSound();
        yield return new WaitForSeconds(0.65f);
        // Releases the player animator from the playback freeze that Start applied.
        animator.StopPlayback();
        b_isGameStarted = true;
        // First ball after 2 seconds, then one every 3.5 seconds until CancelInvoke in UpdateScore
        // stops bowling.
        InvokeRepeating("ThrowBall", 2, 3.5f);
        SoundManager._obj.PlayCrowdSound();
    }

	// Use this for initialization

	void Start()
	{
        TweenHand._obj.top = new Vector2(GameManager._obj.SCREEN_SIZE.x - 3.0f, 4);
        TweenHand._obj.down = new Vector2(GameManager._obj.SCREEN_SIZE.x - 2.5f, -3.5f);
        CatchingHand.transform.position = TweenHand._obj.down;
        
        is_Score_Bonus = false;
        if (ThirdParties.i.interstitialFrequency == 1)
            ThirdParties.i.RequestInterstitial();

        ThirdParties.i.FlurryGALogEvent("Knockout Mode Started");
        LeaderBoardID = ThirdParties.i.leaderboardID_KnockoutMode;
	    HighScore_popup.SetActive(false);
	    animator = this.GetComponent<Animator>();
		// Freezes the batter animation until LetsStart releases it.
		animator.StartPlayback();
		// A zero update fills the runs, wickets-left and best labels before any ball is bowled.
		UpdateScore (0, 0);
	}
    
	// Update is called once per frame

	void Update ()
    {
        // Skips exactly one frame after ResumeGame, so the tap that pressed resume is not read as
        // a shot.
        if (b_isResuming)
        {
            b_isResuming = !b_isResuming;
            return;
        }


        if (GameManager._obj.b_isGamePaused)
            return;
        if (b_IsGameOver || b_isPopUp)
            return;
        // A tap on the pause button must not also count as a swing.
        if (EventSystem.current.currentSelectedGameObject != null)
        {
            if(EventSystem.current.currentSelectedGameObject.name=="pauseBtn")
                return;
        }

        // b_CanPlayShot allows one tap per delivery; it is cleared below and set again only by the
        // next ThrowBall.
        if (Input.GetKeyDown (KeyCode.Mouse0) && b_CanPlayShot)
        {
            if (!b_isGameStarted)
                return;
			if (!b_ShotPlayed)
            {
                if (ballInstance_Bowl)
                {
                    b_HitAnimPlayed = false;
                    // Scoring bands differ per delivery type, so they are loaded for the current
                    // Ball_Number at the moment of the tap.
                    SetUpperAndLowerBound(Ball_Number);
					b_CanPlayShot = false;
                    
					Ball_Hit_Time = Time.time - Ball_Throw_Time;

					StopAllAnimations ();
					// The swing animation starts once the ball's x reaches -1, set here for every
					// shot.
					ShotRange = -1;

					b_ShotPlayed = true;

                    // The outer test spans the whole scoring window from the two band's lower edge
                    // to the six band's upper edge. Example with ball 2: a tap at x 1.8 lies in
                    // (1.50, 2.30] and is a Six; a tap at 0.3 is at or below 0.40, so it is a
                    // miss.
                    if (ballInstance_Bowl.transform.position.x <= Ball_maxX_Six
                        && ballInstance_Bowl.transform.position.x > Ball_minX_Two)
					{
						if (ballInstance_Bowl.transform.position.x <= Ball_maxX_Six
					    && ballInstance_Bowl.transform.position.x > Ball_minX_Six) {
							BallHitType = "Six";
						}
						else if (ballInstance_Bowl.transform.position.x <= Ball_maxX_Three
						         && ballInstance_Bowl.transform.position.x > Ball_minX_Three) {
							BallHitType = "Three";
						}
						else if (ballInstance_Bowl.transform.position.x <= Ball_maxX_Two
						         && ballInstance_Bowl.transform.position.x > Ball_minX_Two) {
							BallHitType = "Two";
						}
					}                        
                    else{
						b_ShotPlayed = false;
						// A tap outside the window spends this delivery's only tap and plays a
						// swing with no hit.
						Invoke("BallMissed", 0.05f);
					}

				}
			}
		}
        
        
        if (b_ShotPlayed)
        {
            if (ballInstance_Bowl)
            {
                // b_HitAnimPlayed keeps the swing from restarting on every frame while the ball
                // stays left of ShotRange.
                if (ballInstance_Bowl.transform.position.x <= ShotRange && !b_HitAnimPlayed)
                {
                    b_HitAnimPlayed = true;
                    StopAllAnimations();
                    animator.SetBool("hitBall", true);
                }
            }
        }
        if (ballInstance_Bowl)
        {
            // The ball is struck only when it reaches x -4.015, so the chosen hit type is applied
            // later than the tap; b_ShotPlayed is cleared first so HitBall runs once.
            if (ballInstance_Bowl.transform.position.x <= -4.015f && b_ShotPlayed)
            {
                SoundManager._obj.PlayBallHitSound();
                b_ShotPlayed = false;
                HitBall();
            }
        }
       
	}

	int range;
	/// <summary>
	/// Last value of GAME_SCORE divided by the milestone interval, used to detect crossing a new
	/// multiple.
	/// </summary>
	int range1;
	/// <summary>
	/// Plays the milestone sound when the score enters a new band of intervalValue runs, e.g. going
	/// from 48 to 53 with interval 50 moves from band 0 to band 1.
	/// </summary>
	void CheckMileStones (int intervalValue)
	{
		if (range1 != (GAME_SCORE / intervalValue)) {
			SoundManager._obj.PlayMileStoneSound ();
		}
		range1 = (GAME_SCORE / intervalValue);		
	}
	/// <summary>
	/// Adds a delivery's runs and wickets to the match, the current batter and the lifetime total,
	/// refreshes the labels, and either ends the match or raises the new-best popup.
	/// </summary>
	public void UpdateScore (int score, int wickets)
	{
        GameManager._obj._currentStats.s_highestindividualruns +=score;
        if (wickets == 1)
        {
            // Runs before _playedBalls is reset, so the milestone containers get the balls this
            // batter faced.
            Calculate_100_50_30(GameManager._obj._currentStats.s_highestindividualruns);

            GameManager._obj._playedBalls = 0;
            GameManager._obj.s_highestIndividualScoreContainer.Add(GameManager._obj._currentStats.s_highestindividualruns);

            GameManager._obj._currentStats.s_totaloutcounter += 1; 
            GameManager._obj._currentStats.s_highestindividualruns = 0;
            ShowCrowdAnimation(0);
        }
        if (score == 4)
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

		// TEMP_SCORE holds runs since the last wicket and is zeroed on a wicket just below.
		GameManager._obj.ACH_SingleWicketScore (TEMP_SCORE);
		WICKETS_FALLEN += wickets;
		if (wickets == 1) {
            TweenHand._obj.StopHandMove();
			b_isCaught = true;
			TEMP_SCORE = 0;
		}
		GameManager._obj.TOTAL_GAME_SCORE += score;
		// The lifetime total is saved on every call, including zero-run ones.
		PlayerPrefs.SetInt ("TOTAL_GAME_SCORE", GameManager._obj.TOTAL_GAME_SCORE);
        if (GameManager._obj.TOTAL_GAME_SCORE >= 10000)
        {
            GameManager._obj.ACH_TotalScore();
        }

		CheckMileStones (50);
		GameManager._obj.GAME_SCORE = GAME_SCORE;
		GameManager._obj.ACH_GameScore ();

		wicketsLeftText.GetComponent<Text> ().text = "Wickets Left : " + (GameManager._obj.WICKETS_SELECTED - WICKETS_FALLEN).ToString ();
		// Game over: bowling stops, final stats are copied, the batter animation freezes, and the
		// score screen opens after a delay through ShowScore.
		if (WICKETS_FALLEN >= GameManager._obj.WICKETS_SELECTED)
		{
            CancelInvoke("ThrowBall");
            GameManager._obj._currentStats.s_totalRuns = GameManager._obj.GAME_SCORE;
            GameManager._obj._currentStats.s_ballFaced = GameManager._obj.BALLS_FACED ;
            // Highest individual score is the largest entry recorded for each wicket fallen in
            // this match.
            GameManager._obj._currentStats.s_highestindividualruns = Mathf.Max(GameManager._obj.s_highestIndividualScoreContainer.ToArray());
            b_IsGameOver = true;
            animator.StartPlayback();
           
            ScoreScreen.transform.GetChild(2).gameObject.SetActive(false);
            ScoreScreen.transform.FindChild("OkBtn").gameObject.SetActive(false);

            ScoreScreen.transform.GetChild(1).GetChild(2).GetComponent<Text>().text = (GAME_SCORE).ToString();
            // Filled before the stored best is updated further down, so it shows the value held
            // before this call.
            ScoreScreen.transform.GetChild(1).GetChild(3).GetComponent<Text>().text = "BEST : " + PlayerPrefs.GetInt("knockout_mode").ToString();

            // Only the highest tier reached is reported, e.g. 60 runs reports index 23 and not 22
            // or 21.
            if (GAME_SCORE > 100)
                ThirdParties.i.ReportAchievements(GameManager._obj.ACH_ID[24], GameManager._obj.ACH_LIST[24], GameManager._obj.ACH_POINTS[24]);
            else if (GAME_SCORE > 50)
                ThirdParties.i.ReportAchievements(GameManager._obj.ACH_ID[23], GameManager._obj.ACH_LIST[23], GameManager._obj.ACH_POINTS[23]);
            else if (GAME_SCORE > 20)
                ThirdParties.i.ReportAchievements(GameManager._obj.ACH_ID[22], GameManager._obj.ACH_LIST[22], GameManager._obj.ACH_POINTS[22]);
            else if (GAME_SCORE > 10)
                ThirdParties.i.ReportAchievements(GameManager._obj.ACH_ID[21], GameManager._obj.ACH_LIST[21], GameManager._obj.ACH_POINTS[21]);
            StartCoroutine(ShowScore());
		}
		scoreText.GetComponent<Text> ().text = "RUNS : " +GAME_SCORE.ToString();

        // Compared with the stored best; the popup shows once per match, but the leaderboard and
        // saved best are updated on every call while the score stays above the old best.
        if (GAME_SCORE > PlayerPrefs.GetInt("knockout_mode"))
        {
            if (!b_isHighScoreshowed)
            {
                SoundManager._obj.PlayMileStoneSound();
                b_isPopUp = true;
                b_isHighScoreshowed = true;
                if (is_Score_Bonus)
                {
                    HighScore_popup.transform.FindChild("BonusRunsDetails").GetComponent<Text>().text = "Bonus "+GameManager._obj._prizeType+" Runs Added to your score";
                }
                else
                {
                    HighScore_popup.transform.FindChild("BonusRunsDetails").GetComponent<Text>().text = string.Empty;
                }
                isHighScorePopupOn = true;
                HighScore_popup.SetActive(true);
                HighScore_popup.transform.GetChild(0).transform.DOScaleX(1.0f, 0.5f).SetEase(Ease.OutBack);
                isBestScore = true;
                // Bowling pauses while the popup is up; HS_PopUpHidden restarts it.
                CancelInvoke("ThrowBall");
                Invoke("HS_PopupNormal", 2.0f);
            }
            ThirdParties.i.ReportScoreFunc(GAME_SCORE, LeaderBoardID);
            PlayerPrefs.SetInt("knockout_mode", GAME_SCORE);
        }
        bestScoreText.GetComponent<Text>().text = "Best : " + PlayerPrefs.GetInt("knockout_mode").ToString();
	}

    IEnumerator ShowScore()
    {
        yield return new WaitForSeconds(1.0f);
        ScoreScreen.transform.GetComponent<RectTransform>().DOScale(new Vector2(1, 1), 0.5f).SetEase(Ease.OutBack).OnComplete(delegate
        {
            KnockOutScoreShown();
        });
    }
    /// <summary>
    /// Marks the match-finish popup as open so OnApplicationPause won't pause over it, then shows
    /// the stamp on a new best or picks buttons by connectivity.
    /// </summary>
    void KnockOutScoreShown()
    {
        isMatchFinishPopUpOn = true;
        if (isBestScore)
        {
            StartCoroutine(ShowRubberStamp());
        }
        else
        {
            bool isAvailable = ThirdParties.i.IsInternetAvailable();
            ScoreScreen.transform.FindChild("OkBtn").gameObject.SetActive(isAvailable);
            // Offline players get Menu and Replay instead of OK, since ShowGameOver needs a
            // connection to load the result scene.
            ScoreScreen.transform.FindChild("MenuBtn").gameObject.SetActive(!isAvailable);
            ScoreScreen.transform.FindChild("ReplayBtn").gameObject.SetActive(!isAvailable);
        }
    }

    IEnumerator ShowRubberStamp()
    {
        yield return new WaitForSeconds(1);
        ScoreScreen.transform.FindChild("OkBtn").gameObject.SetActive(true);
        ScoreScreen.transform.FindChild("newHighscoreStamp").gameObject.SetActive(true);
        ScoreScreen.transform.FindChild("newHighscoreStamp").transform.DOShakeScale(1, 1, 10, 90, true);
        
    }
    /// <summary>
    /// Counts a finished batter's innings into exactly one band: 100 or more, 50 to 99, or 30 to
    /// 49; below 30 nothing is counted, and only hundreds and fifties record the balls faced.
    /// </summary>
    void Calculate_100_50_30 (int _individualScore)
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
        else if(_individualScore >= 30 && _individualScore < 50)
        {
            GameManager._obj._currentStats.s_totalhundreds += 0;
            GameManager._obj._currentStats.s_totalfifties += 0;
            GameManager._obj._currentStats.s_totalthirties += 1;
        }
    }
    /// <summary>
    /// Runs 2 seconds after the popup opens, shrinking it before HS_PopUpHidden hides it.
    /// </summary>
    private void HS_PopupNormal()
    {
        HighScore_popup.transform.GetChild(0).transform.DOScaleX(0.0f, 0.5f).SetEase(Ease.InBack).OnComplete(delegate
        {
            HS_PopUpHidden();
        });
    }
    private void HS_PopUpHidden()
    {
        b_isPopUp = false;
        // Bowling resumes 1 second after the popup closes, then every 3.5 seconds.
        InvokeRepeating("ThrowBall", 1.0f, 3.5f);
        HighScore_popup.SetActive(false);
        isHighScorePopupOn = false;
    }
    public void ShowGameOver ()
	{
        // Without a connection the result scene is skipped and the player goes straight to the
        // main menu.
        if (!ThirdParties.i.IsInternetAvailable())
        {
            ButtonHandler._obj.MainMenu();
            return;
        }
        GameManager._obj.ShowPreloader("Match Finish", "Loading Match Result");   
		SoundManager._obj.StopAllSounds ();
		SceneManager.LoadScene ("GameOverScene");
        
	}

	/// <summary>
	/// Scoring-band edges in world x for the current delivery, filled by SetUpperAndLowerBound;
	/// each band excludes its lower edge and includes its upper edge.
	/// </summary>
	float Ball_minX_Six;
	float Ball_maxX_Six;
	float Ball_maxX_Three;
	float Ball_minX_Three;
	float Ball_maxX_Two;
	float Ball_minX_Two;

	/// <summary>
	/// Delivery numbers 3 to 5 share the same bands; only 1 and 2 differ. A value outside 1 to 5
	/// leaves the previous bands in place.
	/// </summary>
	void SetUpperAndLowerBound (int ballNumber)
	{
		switch (ballNumber) {
		case 1:
			{
				Ball_maxX_Six = 1.30f;
				Ball_minX_Six = 0.50f;
				Ball_maxX_Three = 0.50f;
				Ball_minX_Three = 0.10f;
				Ball_maxX_Two = 0.10f;
				Ball_minX_Two = -0.80f;
			}
			break;
		case 2:
			{
				Ball_maxX_Six = 2.30f;
				Ball_minX_Six = 1.50f;
				Ball_maxX_Three = 1.50f;
				Ball_minX_Three = 1.10f;
				Ball_maxX_Two = 1.10f;
				Ball_minX_Two = 0.40f;
			}
			break;
		case 3:
			{
				Ball_maxX_Six = 2.25f;
				Ball_minX_Six = 1.45f;
				Ball_maxX_Three = 1.45f;
				Ball_minX_Three = 1.05f;
				Ball_maxX_Two = 1.05f;
				Ball_minX_Two = -0.15f;
			}
			break;
		case 4:
			{
				Ball_maxX_Six = 2.25f;
				Ball_minX_Six = 1.45f;
				Ball_maxX_Three = 1.45f;
				Ball_minX_Three = 1.05f;
				Ball_maxX_Two = 1.05f;
				Ball_minX_Two = -0.15f;
			}
			break;
		case 5:
			{
				Ball_maxX_Six = 2.25f;
				Ball_minX_Six = 1.45f;
				Ball_maxX_Three = 1.45f;
				Ball_minX_Three = 1.05f;
				Ball_maxX_Two = 1.05f;
				Ball_minX_Two = -0.15f;
			}
			break;
		}
	}


	float Ball_Throw_Time;
	float Ball_Hit_Time;
	public float Ball_Hit_Lower_Bound;
	public float Ball_Hit_Upper_Bound;
	public int Ball_Number;
	float Ball_Distance;
	int GAME_SCORE;
	int WICKETS_FALLEN;
	Vector2 perfectHItTime;
	bool b_IsBallAppered = false;
	float ShotRange;
	GameObject handPosition;

    bool b_isResuming;

    #region Resume Game
    public void ResumeGame()
    {
        // Consumed by Update on its next frame.
        b_isResuming = true;
        GameManager._obj.b_isGamePaused = false;
        // Cancels the delayed freeze if resume comes within the 0.25 seconds before PauseAll sets
        // timeScale to 0.
        StopCoroutine("PauseAll");
        Time.timeScale = 1;
        SoundManager._obj.PlaySwooshSound();
        pauseScreen.SetActive(false);
        SoundHandler.SetActive(false);
        AudioListener.pause = false;
        // Slides the two pause panels back off screen in opposite directions.
        TweenX._obj.MoveObject(pauseScreen.transform.GetChild(1).transform.gameObject, 2, 0.25f);
        TweenX._obj.MoveObject(pauseScreen.transform.GetChild(2).transform.gameObject, -2, 0.25f);
    }
    #endregion


    /// <summary>
    /// Bowls one delivery: skipped while the popup is up, it rearms the tap, picks a delivery type
    /// and spawns the ball at x 9.5.
    /// </summary>
    void ThrowBall ()
	{
        if (b_isPopUp)
            return;
        
        TweenHand._obj.StopHandMove();
        TweenHand._obj.StartHandMove();
        GameManager._obj._lastBallDot = true;
		b_IsBallAppered = false;
		b_CanPlayShot = true;
		ResetPlayer ();
		Ball_Throw_Time = Time.time;
		// The integer Random.Range excludes its upper bound, so Ball_Number is 1 to 5, matching
		// the cases in SetUpperAndLowerBound.
		Ball_Number = UnityEngine.Random.Range (1, 6);
		GameManager._obj.BALL_NUMBER = Ball_Number;
		GameManager._obj.BALLS_FACED++;
        GameManager._obj._playedBalls++;
		b_isCaught = false;
        // The reference is replaced with the new ball; HitBall destroys a struck ball and clears
        // it.
        ballInstance_Bowl = (GameObject)Instantiate (ballObject_Bowl[0], new Vector3 (9.5f, -1.20f, 0), Quaternion.identity);
        // The balls label updates 1.25 seconds later, with the delay set to ignore time scale.
        DG.Tweening.DOVirtual.DelayedCall(1.25f, () => {
            ballsText.GetComponent<Text>().text = "Balls : " + GameManager._obj.BALLS_FACED.ToString();
        }, true);
	}

	/// <summary>
	/// Invoked for a tap outside the scoring window: it zeroes the six and four counts and plays
	/// the swing with no hit.
	/// </summary>
	void BallMissed ()
	{
		GameManager._obj.SIX_COUNT = 0;
		GameManager._obj.FOUR_COUNT = 0;
		StopAllAnimations ();
		animator.SetBool ("hitBall", true);
		Invoke("ResetPlayer", 0.5f);
	}

	void HitBall ()
	{
		if (ballInstance_Bowl)
		{
			// The struck ball spawns where the bowled ball is, then the bowled ball is destroyed
			// so Update's checks stop.
			GameObject hitBallInstance = (GameObject)Instantiate (ballObject_Bat, ballInstance_Bowl.transform.position, Quaternion.identity);
			hitBallInstance.name = "ballHit";

			if (BallHitType == "Six")
			{
				hitBallInstance.transform.GetChild (0).gameObject.SetActive (true);
				int rand = Random.Range (0, sixHitYForce.Length);
				hitBallInstance.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (1000, sixHitYForce [rand]));
			}
			else if (BallHitType == "Three")
			{
				int rand = Random.Range (0, ThreeHitYForce.Length);
				hitBallInstance.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (1000, ThreeHitYForce [rand]));
			}
			else
			{
				int rand = Random.Range (0, TwoHitYForce.Length);
				hitBallInstance.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (1000, TwoHitYForce [rand]));
			}
			Destroy (ballInstance_Bowl.gameObject);
			ballInstance_Bowl = null;
			Invoke ("ResetPlayer", 0.7f);
		}
	}

	void ResetPlayer ()
	{
		StopAllAnimations ();
		animator.SetBool ("normal", true);
	}

	/// <summary>
	/// Clears all three animator flags so that the single flag set next decides the batter's state.
	/// </summary>
	public void StopAllAnimations()
	{
		animator.SetBool ("startHit", false);
		animator.SetBool ("hitBall", false);
		animator.SetBool ("normal", false);
	}

	public void PauseAnimator ()
	{
		if (b_GamePause)
			animator.StartPlayback ();
	}

	public void ShowOutAnim ()
	{
		OutAnimation.transform.gameObject.SetActive (true);
	}

	public void ResumeAnimator ()
	{
		if(b_GameResumed)
			animator.StopPlayback ();
	}

    /// <summary>
    /// Backgrounding the app pauses the match, except after game over, during the instructions or
    /// on the match-finish popup.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause && !b_IsGameOver && !GameManager._obj.isInstructionOn && !PlayerControllerKnockout._obj.isMatchFinishPopUpOn)
        {
            PauseGame();
        }
    }

    

    
    #region Pause Game
    public void PauseGame()
    {
        // Pausing is refused after game over or while the high-score popup is up.
        if (b_IsGameOver || isHighScorePopupOn)
            return;
        GameManager._obj.b_isGamePaused = true;
        // timeScale drops to 0 only after 0.25 seconds, so the 0.25-second slide-in tweens can
        // play first.
        StartCoroutine("PauseAll");
        SoundManager._obj.PlaySwooshSound();
        TweenX._obj.MoveObject(pauseScreen.transform.GetChild(1).transform.gameObject, 0.5f, 0.25f);
        TweenX._obj.MoveObject(pauseScreen.transform.GetChild(2).transform.gameObject, 0.5f, 0.25f);
        SoundManager._obj.soundHandler = SoundHandler;
        SoundManager._obj.toggleSoundButton();
        AudioListener.pause = true;
        SoundHandler.SetActive(true);
        pauseScreen.SetActive(true);
    }
    IEnumerator PauseAll()
    {
        yield return new WaitForSeconds(0.25f);
        Time.timeScale = 0;
    }
    #endregion

    /// <summary>
    /// Shows the six or four banner with the crowd cheer, or the out banner for 0. Every call,
    /// including other values, schedules StopCrowdAnimation after 1.2 seconds.
    /// </summary>
    public void ShowCrowdAnimation(int RunType)
	{
        if (RunType == 6)
        {
            SixAnimation.transform.gameObject.SetActive(true);
            CrowdAnimation.SetBool("StartAnim", true);
            CrowdAnimation.SetBool("StopAnim", false);
        }
        else if (RunType == 4)
        {
            FourAnimation.transform.gameObject.SetActive(true);
            CrowdAnimation.SetBool("StartAnim", true);
            CrowdAnimation.SetBool("StopAnim", false);
        }
        else if(RunType == 0)
        {
            OutAnimation.transform.gameObject.SetActive(true);
        }
        Invoke("StopCrowdAnimation", 1.2f);
	}

	public void StopCrowdAnimation()
	{
		CrowdAnimation.SetBool("StartAnim", false);
		CrowdAnimation.SetBool("StopAnim", true);
        FourAnimation.transform.gameObject.SetActive(false);
        SixAnimation.transform.gameObject.SetActive(false);
        OutAnimation.transform.gameObject.SetActive(false);

    }

	

    #region KO & CODE
    bool isBestScore;
    public GameObject ScoreScreen;
    public GameObject InstructionScreen;
    
    bool isDirectionReverse;
    int _imgIndex=5;
    public bool isMatchFinishPopUpOn;
    bool is_Score_Bonus;
    /// <summary>
    /// Clears the per-match stats and counts one more match; called from Awake before play starts.
    /// </summary>
    void ResetCurrentStats()
    {
        GameManager._obj.s_highestIndividualScoreContainer = new List<int>();
        GameManager._obj._currentStats.s_totalmatches += 1;
        GameManager._obj._currentStats.s_totalRuns = 0;
        GameManager._obj._currentStats.s_ballFaced =0;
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
    #endregion
    public GameObject CatchingHand;
    public bool b_isCaught;
    #region EXTRA_CODE
    float value = 0;
    float minValue = 0;
    string FirstDigit,SecondDigit,ThirdDigit,FourthDigit,FifthDigit,SixthDigit;
    string LeaderBoardID;
	public int TEMP_SCORE;
	public GameObject CountDownObj;
	public GameObject SplitCountDown;
    private int _blinkCounter = 0;
    #endregion
}
