/*
 * Runs one challenge-mode cricket match in which the player must reach a target within set limits
 * of balls and wickets. Awake and Start reset the shared GameManager stats and show the target
 * screen. PlayChallenge then starts a sprite countdown, and when it ends, HideLetsPlay and
 * LetsStart begin calling ThrowBall on a timer. Update turns a tap into a Six, Three or Two hit,
 * or a miss, from where the bowled ball is at that moment. UpdateScore applies each ball's runs
 * and wickets to this class and to GameManager, and on the first limit reached it ends the match,
 * picks win, tie or loss, and opens the finish popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;


using UnityEngine.EventSystems;

using DG.Tweening;
using System;


public class PlayerControllerChallenge : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake to the current instance; ResumeGame, OnApplicationPause and UpdateScore read
	/// flags through it.
	/// </summary>
	public static PlayerControllerChallenge _obj;
	Animator animator;
    public Animator CrowdAnimation, FourAnimation, SixAnimation, OutAnimation;
    public Text wicket_text;
	public Camera _cam;
	public GameObject[] ballObject_Bowl;
	GameObject ballInstance_Bowl;
	public GameObject ballObject_Bat;
	GameObject gameBg;
	public GameObject scoreText, requiredRunsObj, wicketsLeftText, ballsLeftText, HighScore_popup;
	bool isHighScorePopupOn;
	public GameObject pauseScreen, SoundHandler, RunsText, TargetScreen, MatchFinishPopUp;
	public bool isTargetScreenOn = true;
	public bool isMatchFinishPopUpOn, isMatchFinished;
	/// <summary>
	/// b_CanPlayShot allows one tap per ball: Update clears it on the first tap and only ThrowBall
	/// sets it again, so a missed ball cannot be swung at twice.
	/// </summary>
	bool b_GamePause, b_ShotPlayed , b_GameResumed = true, b_CanPlayShot = true;
	public bool b_IsGameOver;
	bool b_isHighScoreshowed, b_isPopUp;
	bool b_HitAnimPlayed, b_isGameStarted;
	public float Ball_Pitch_Time;
	public GameObject Runs_container_new;
	float Ball_Throw_Time;
	float Ball_Hit_Time;
	public float Ball_Hit_Lower_Bound; 
	public float Ball_Hit_Upper_Bound; 
	public int Ball_Number ;
	float Ball_Distance ;
	int GAME_SCORE , WICKETS_FALLEN;
	Vector2 perfectHItTime;
	bool b_IsBallAppered;
	string BallHitType = string.Empty;
	/// <summary>
	/// Vertical forces that HitBall picks from at random for each hit type; the horizontal force is
	/// always 1000, so higher entries send the ball on a steeper path.
	/// </summary>
	int[] sixHitYForce = new int[]{480,520,560,600,640,680,720,760};
	int[] ThreeHitYForce = new int[]{300,340,380,420};
	int[] TwoHitYForce = new int[]{0,40,80,120,160,200,240,270};
	//===========================
	float ShotRange;
	GameObject handPosition;
	public int FREE_HIT_SIX_COUNT;

	bool b_isResuming = false;
	/// <summary>
	/// Hit windows on the bowled ball's x position, filled by SetUpperAndLowerBound for the current
	/// Ball_Number just before Update classifies a tap.
	/// </summary>
	float Ball_minX_Six, Ball_maxX_Six, Ball_maxX_Three, Ball_minX_Three,Ball_maxX_Two, Ball_minX_Two;
	/// <summary>
	/// range1 holds the last 50-run bucket (GAME_SCORE / 50) that CheckMileStones saw.
	/// </summary>
	int range = 0,range1=0;
	float RotationSpeed = 0.15f;
	float X_Speed = 0.005f;
	float Y_Speed = 0.05f;
	float maxValue = 22;
	string FirstDigit,SecondDigit,ThirdDigit,FourthDigit,FifthDigit,SixthDigit,LeaderBoardID;
	//
	int direction=-1;
	float value;
	float minValue;
	public GameObject CatchingHand ;
	public bool b_isCaught;
	public int TEMP_SCORE;

    public GameObject CountDownObj, SplitCountDown;
     public List<Sprite> _CountDownImages;
    /// <summary>
    /// _imgIndex counts down the countdown sprites; it starts at 5, so _CountDownImages needs at
    /// least five entries (indices 4 down to 0 are shown).
    /// </summary>
    int _countDownCounter = 12,_imgIndex=5;
    bool is_Score_Bonus ;
	/// <summary>
	/// Runs before Start: it resets the per-match stats and counters, sets up ads, sound and
	/// layout, and hides the finish popup buttons until the match ends.
	/// </summary>
	void Awake()
	{
        _obj = this;
        GameManager._obj.HidePreloader();
        Time.timeScale = 1;
        SoundManager._obj.StopIntroMusic();

        // The countdown animation is frozen here and only runs once StartCountDown sets its speed
        // to 1.
        CountDownObj.GetComponent<Animator>().speed = 0;
        GameManager._obj.isCountDownOn = true;
		ResetCurrentStats();
		GameManager._obj.SCREEN_SIZE = _cam.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));
		GameManager._obj.challengeStatus = string.Empty;
		GameManager._obj.BALLS_FACED = 0;
		GameManager._obj.SIX_COUNT = 0;
		GameManager._obj.FOUR_COUNT = 0;
		GameManager._obj.TOTAL_SIX_COUNT = 0;
		GameManager._obj.TOTAL_FOUR_COUNT = 0;

		// gamePlayCount is capped at the interstitial frequency, so it never goes above that value
		// however many matches are played.
		GameManager._obj.gamePlayCount++;
		if(GameManager._obj.gamePlayCount > ThirdParties.i.interstitialFrequency)
		{
			GameManager._obj.gamePlayCount = ThirdParties.i.interstitialFrequency;
		}	
        GameManager._obj.b_isGamePaused = false;

		CountDownObj.SetActive(true);
		SplitCountDown.SetActive(false);
		FourAnimation.transform.gameObject.SetActive(false);
		SixAnimation.transform.gameObject.SetActive(false);
		OutAnimation.transform.gameObject.SetActive(false);
		if(GameManager._obj.b_nightMode)
		{
			GameObject toReplace = GameObject.Find("inGameBg");
			toReplace.GetComponent<SpriteRenderer>().sprite = GameManager._obj.CHALLENGE_GameBG;
		}


		// A value of 0 shows the banner only on devices with more RAM than Ram_Size and with the
		// 2GB flag on; 1 always shows it; any other value leaves the banner as it is.
		if(ThirdParties.i.isBannerActiveIngame == 0)//dynamic
		{
			if(SystemInfo.systemMemorySize > ThirdParties.i.Ram_Size && ThirdParties.i.is_2GB_BannerActive == 1)
			{
				ThirdParties.i.ShowBanner();
			}
			else
			{
				ThirdParties.i.HideBanner();
			}
		}
		else if(ThirdParties.i.isBannerActiveIngame == 1)//show
		{
			ThirdParties.i.ShowBanner();
		}
		SoundManager._obj.soundHandler = SoundHandler;
		SoundManager._obj.toggleSoundButton();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Application.targetFrameRate = 300;
		GameObject Runs_Container = GameObject.Find("Runs_container");
		// SCREEN_SIZE is the world position of the top-right screen corner, so both run containers
		// sit 1.12 world units in from the right edge at any resolution.
		Runs_Container.transform.position = new Vector3(GameManager._obj.SCREEN_SIZE.x -1.12f,0,0);
		Runs_container_new.transform.position = new Vector3(GameManager._obj.SCREEN_SIZE.x -1.12f,0,0);
		isTargetScreenOn = true;
		isMatchFinishPopUpOn = false;
		MatchFinishPopUp.transform.FindChild("MenuBtn").gameObject.SetActive(false);
		MatchFinishPopUp.transform.FindChild("OkBtn").gameObject.SetActive(false);
		MatchFinishPopUp.transform.FindChild("ReplayBtn").gameObject.SetActive(false);

    }

    /// <summary>
    /// Virtual countdown
    /// </summary>
    /// 
    
    private void StartCountDown()
    {
        // Called through Invoke from PlayChallenge, half a second after the target screen starts
        // shrinking.
        CountDownObj.GetComponent<Animator>().speed = 1;
        SoundManager._obj.PlayCountDownSound();
    }
    /// <summary>
    /// Driven by the countdown animation with a value; only 0 advances the sprite. With _imgIndex
    /// at 5, five such calls show sprites 4, 3, 2, 1 and 0, and the fifth, reaching 0, ends the
    /// countdown.
    /// </summary>
    private void CountDownCompleted(int _currentScale)
    {
        if(_currentScale == 0)
        {
            _imgIndex--;
            CountDownObj.GetComponent<Image>().sprite = _CountDownImages[_imgIndex];
            if (_imgIndex <= 0)
            {
                // Cancels any StartCountDown invoke still pending, then stretches the last sprite
                // over half a second before gameplay begins.
                CancelInvoke("StartCountDown");
                CountDownObj.transform.DOScale(new Vector2(3.2f, 1.6f), 0.5f).OnComplete(() => { HideLetsPlay(); }); 
            }
        }
    }
	//making a call when count down is over
      
    public void HideLetsPlay()
    {
        TweenHand._obj.StartHandMove();
        SplitCountDown.SetActive(true);
        CountDownObj.SetActive(false);
        // Started by name so it can be stopped by name like PauseAll.
        StartCoroutine("LetsStart");
    }
	IEnumerator LetsStart()
	{
		SoundManager._obj.PlaySwooshSound();
		yield return new WaitForSeconds (0.65f);
		// Unfreezes the batter animator that Start froze with StartPlayback.
		animator.StopPlayback();
		b_isGameStarted = true;
		// The first ball comes 2 seconds after the game starts, then one every 3.5 seconds until
		// UpdateScore cancels the repeat at match end or the high-score popup path restarts it.
		InvokeRepeating("ThrowBall",2,3.5f);
		SoundManager._obj.PlayCrowdSound();
	}
	//=================================
	void Start () 
	{
		// Hand end points are set from SCREEN_SIZE, which Awake has already filled in, so this
		// must not run before Awake.
		TweenHand._obj.top = new Vector2(GameManager._obj.SCREEN_SIZE.x - 3,4);
		TweenHand._obj.down = new Vector2(GameManager._obj.SCREEN_SIZE.x - 2.5f,-3.5f);
		CatchingHand.transform.position = TweenHand._obj.down;
		// A zero-length scale tween hides the finish popup at once; UpdateScore scales it back up
		// when the match ends.
		MatchFinishPopUp.GetComponent<RectTransform>().DOScale(0,0);
		is_Score_Bonus = false;
		if(ThirdParties.i.interstitialFrequency == 1)
		{
			ThirdParties.i.RequestInterstitial();
		}	

		ThirdParties.i.FlurryGALogEvent("Challenge Mode Started");
		animator = GetComponent<Animator>();
		// The batter animator stays frozen through the target screen and countdown.
		animator.StartPlayback();
		// Fills the score, balls, wickets and required-runs labels with the starting values; with
		// a target of 0 or less this first call would already meet the end condition.
		UpdateScore(0,0);
		ShowTarget();
	}
	/// <summary>
	/// GameController 
	/// </summary>
	public void PlayChallenge()
    {
		// Public entry from the target screen; clearing isTargetScreenOn lets OnApplicationPause
		// pause the game from now on.
		isTargetScreenOn = false;
		TargetScreen.transform.GetComponent<RectTransform>().DOScale(new Vector2(0,0), 0.5f).SetEase(Ease.InBack); 
        Invoke("StartCountDown", 0.5f);
        // UpdateScore posts to this leaderboard at match end, so this must run before any
        // match-ending call.
        LeaderBoardID = ThirdParties.i.leaderboardID_ChallengeMode;
        HighScore_popup.SetActive(false);
    }

    private void ShowTarget()
    {

        TargetScreen.transform.GetComponent<RectTransform>().DOScale(new Vector2(1, 1), 0.5f).SetEase(Ease.OutBack); 
        // Fills the target screen from GameManager's run target and its ball and wicket limits,
        // through fixed child indices of the prefab.
        TargetScreen.transform.GetChild(1).GetChild(1).GetComponent<Text>().text = GameManager._obj.numberOfRunsLeft.ToString();
        TargetScreen.transform.GetChild(1).GetChild(2).GetChild(0).GetComponent<Text>().text = "BALLS AVAILABLE : " + GameManager._obj.numberOfBallsLeft;
        TargetScreen.transform.GetChild(1).GetChild(3).GetChild(0).GetComponent<Text>().text = "WICKETS AVAILABLE : " + GameManager._obj.numberOfWicketsLeft;
    }





	void Update () 
	{
		// ResumeGame sets this flag, so the first frame after a resume is skipped entirely and no
		// tap in that frame plays a shot.
		if (b_isResuming)
		{
			b_isResuming = !b_isResuming;
            return;
		}
        if (GameManager._obj.b_isGamePaused)
            return;
        if (b_IsGameOver||b_isPopUp)
			return;
		if (Input.GetKeyDown(KeyCode.Mouse0) && b_CanPlayShot)
		{
			if (!b_isGameStarted)
				return;
			// A tap on the pause button is not treated as a swing.
			if(EventSystem.current.currentSelectedGameObject != null
				&&EventSystem.current.currentSelectedGameObject.name == "pauseBtn"
				)
				return;
			if(!b_ShotPlayed)
			{
				if (ballInstance_Bowl) 
				{
					b_HitAnimPlayed = false;
					// Bounds depend on the ball type rolled in ThrowBall, so they are set per tap,
					// not per frame.
					SetUpperAndLowerBound (Ball_Number);
					b_CanPlayShot = false;
					Ball_Hit_Time = Time.time - Ball_Throw_Time;
					StopAllAnimations ();
					// The swing animation starts when the ball passes x = -1 and the hit itself
					// resolves at x = -4.015, so the ball is taken to move toward smaller x after
					// spawning at 9.5.
					ShotRange = -1.0f;
					b_ShotPlayed = true;
                    // Windows run from high x to low x: for ball type 2, x = 2.0 gives Six (1.5,
                    // 2.3], x = 1.3 gives Three (1.1, 1.5], x = 0.6 gives Two (0.4, 1.1], and x =
                    // 2.5 or 0.3 is a miss.
                    if (ballInstance_Bowl.transform.position.x <= Ball_maxX_Six && ballInstance_Bowl.transform.position.x > Ball_minX_Two) {
                        if (ballInstance_Bowl.transform.position.x <= Ball_maxX_Six && ballInstance_Bowl.transform.position.x > Ball_minX_Six) {
                                BallHitType = "Six";
                        } else if (ballInstance_Bowl.transform.position.x <= Ball_maxX_Three && ballInstance_Bowl.transform.position.x > Ball_minX_Three) {
                                BallHitType = "Three";
                        } else {
                                BallHitType = "Two";
                        }
                    } else {
						// On a miss b_ShotPlayed is cleared and b_CanPlayShot stays false, so the
						// ball runs on with no further tap accepted.
						b_ShotPlayed = false;
						Invoke("BallMissed",0.05f);
					}

				}
			}
		}
		if (b_ShotPlayed && ballInstance_Bowl)// check if hit ball animation is played
		{
			// b_HitAnimPlayed makes the swing start once per shot even though this check runs
			// every frame.
			if (ballInstance_Bowl.transform.position.x <= ShotRange && !b_HitAnimPlayed)
			{
				b_HitAnimPlayed = true;
				StopAllAnimations();
				animator.SetBool("hitBall",true);
			}
			if (ballInstance_Bowl) 
			{
				// Clearing b_ShotPlayed before HitBall keeps the hit from firing again, since
				// HitBall destroys the ball only when it still exists.
				if (ballInstance_Bowl.transform.position.x <= -4.015f && b_ShotPlayed)
				{
					SoundManager._obj.PlayBallHitSound();
					b_ShotPlayed = false;
					HitBall();
				}
			}
		}
	}
	void CheckMileStones(int intervalValue)
	{
		// Plays a sound when the score crosses into a new bucket: with interval 50, going from 48
		// to 52 changes GAME_SCORE/50 from 0 to 1; staying within 50–99 plays nothing.
		if(range1 != GAME_SCORE/intervalValue)
		{
			SoundManager._obj.PlayMileStoneSound();
		}
		range1 = GAME_SCORE/intervalValue;
	}
	public void UpdateScore(int score ,int wickets)
	{
		// The current batter's runs build up here, including the runs of the ball on which they
		// are out.
		GameManager._obj._currentStats.s_highestindividualruns += score;
		
		if (wickets == 1) {

				// Grading uses _playedBalls before it is reset, so the ball count of the finished
				// innings is recorded in the hundred or fifty container.
				Calculate_100_50_30 (GameManager._obj._currentStats.s_highestindividualruns);
				GameManager._obj._playedBalls = 0;
				GameManager._obj.s_highestIndividualScoreContainer.Add (GameManager._obj._currentStats.s_highestindividualruns);
				GameManager._obj._currentStats.s_totaloutcounter += 1;
				GameManager._obj._currentStats.s_highestindividualruns = 0;
             ShowCrowdAnimation(0);
		}
		if (score == 4) {
				GameManager._obj._currentStats.s_totalfours += 1;
            ShowCrowdAnimation(score);
		} else if(score == 6)
        {
				GameManager._obj._currentStats.s_totalsixes += 1;
            ShowCrowdAnimation(score);
        }
		GAME_SCORE += score;
		TEMP_SCORE += score;
		// TEMP_SCORE is the running total since the last wicket and is reset to 0 when a wicket
		// falls.
		GameManager._obj.ACH_SingleWicketScore(TEMP_SCORE); 
		WICKETS_FALLEN += wickets;
		if (wickets == 1) 
		{
			TweenHand._obj.StopHandMove();
			b_isCaught = true;
			TEMP_SCORE = 0;
		}	
		GameManager._obj.TOTAL_GAME_SCORE += score;
		// The lifetime score is saved to PlayerPrefs on every update, and the 10000 achievement
		// check repeats on every call once that total is reached.
		PlayerPrefs.SetInt ("TOTAL_GAME_SCORE", GameManager._obj.TOTAL_GAME_SCORE);
		if (GameManager._obj.TOTAL_GAME_SCORE >= 10000) {
			GameManager._obj.ACH_TotalScore();
		}
		CheckMileStones(50);
		GameManager._obj.GAME_SCORE = GAME_SCORE;
		GameManager._obj.ACH_GameScore();
		// numberOfBallsLeft serves as the total ball limit here, and BALLS_FACED counts balls
		// already released by ThrowBall.
		int BALLS_LEFT = GameManager._obj.numberOfBallsLeft - GameManager._obj.BALLS_FACED;
		wicketsLeftText.GetComponent<Text>().text ="Wickets Left : "+( GameManager._obj.numberOfWicketsLeft - WICKETS_FALLEN) ;
		ballsLeftText.GetComponent<Text>().text = "Balls Left : "+BALLS_LEFT.ToString() ;
		scoreText.GetComponent<Text>().text = "RUNS : "+GAME_SCORE.ToString();
		// The label is clamped to 0, so overshooting the target never shows a negative
		// requirement.
		int REQUIRED_RUNS = GameManager._obj.numberOfRunsLeft - GAME_SCORE;
		if(REQUIRED_RUNS > 0)
		{
			requiredRunsObj.GetComponent<Text>().text = "Required Runs : "+REQUIRED_RUNS.ToString();
		}
		else
		{
			requiredRunsObj.GetComponent<Text>().text = "Required Runs : "+ "0";
		}
		// Any one of three limits ends the match: all wickets gone, all balls bowled, or the
		// target reached.
		if (WICKETS_FALLEN >= GameManager._obj.numberOfWicketsLeft || GameManager._obj.BALLS_FACED >= GameManager._obj.numberOfBallsLeft ||  GAME_SCORE >= GameManager._obj.numberOfRunsLeft) {
			//game over
			CancelInvoke("ThrowBall");
			_obj.isMatchFinished = true;
			GameManager._obj._currentStats.s_totalRuns = GameManager._obj.GAME_SCORE;
			GameManager._obj._currentStats.s_ballFaced = GameManager._obj.BALLS_FACED; 
			// A batter still in at the end is graded and added to the container like one who is out.
			if (wickets == 0) {
				Calculate_100_50_30 (GameManager._obj._currentStats.s_highestindividualruns);
				GameManager._obj.s_highestIndividualScoreContainer.Add (GameManager._obj._currentStats.s_highestindividualruns);
			}
			// For 0 or 1 wickets the container holds at least one innings here (added on the
			// wicket or just above), so Max gets a non-empty array and the stat becomes the best
			// innings of the match.
			GameManager._obj._currentStats.s_highestindividualruns = Mathf.Max (GameManager._obj.s_highestIndividualScoreContainer.ToArray ());
			b_IsGameOver = true;
            animator.StartPlayback();
            isMatchFinishPopUpOn = true;


            TweenHand._obj.StopHandMove();

            MatchFinishPopUp.transform.GetComponent<RectTransform>().DOScale(new Vector2(1, 1), 0.5f).SetEase(Ease.OutBack).SetDelay(1f);
			bool isInternet = ThirdParties.i.IsInternetAvailable();
			// Online, only OK is shown; offline, Menu and Replay are shown instead, to match
			// ShowGameOver's two paths.
			MatchFinishPopUp.transform.FindChild("OkBtn").gameObject.SetActive(isInternet);
			MatchFinishPopUp.transform.FindChild("MenuBtn").gameObject.SetActive(!isInternet);
			MatchFinishPopUp.transform.FindChild("ReplayBtn").gameObject.SetActive(!isInternet);




			// The target is checked first, so reaching it on the last ball or the last wicket
			// still counts as a win. Example: 3 wickets available, 2 fallen, target reached, so
			// the popup reads "YOU WON BY 1 WICKET".
			if (GAME_SCORE >= GameManager._obj.numberOfRunsLeft) {
				GameManager._obj.challengeStatus = "win";
				int WIN = PlayerPrefs.GetInt("TOTAL_WINS");
				WIN += 1;
				PlayerPrefs.SetInt("TOTAL_WINS",WIN);
				GameManager._obj.ACH_TotalWins();
				MatchFinishPopUp.transform.GetChild(3).GetComponent<Text>().text = "YOU WON BY";
				MatchFinishPopUp.transform.GetChild(4).GetComponent<Text>().fontSize = 60;
				string WicketWon = (GameManager._obj.numberOfWicketsLeft - WICKETS_FALLEN).ToString();
				MatchFinishPopUp.transform.GetChild(4).GetComponent<Text>().text = WicketWon;
				MatchFinishPopUp.transform.GetChild(5).GetComponent<Text>().text = int.Parse(WicketWon) != 1 ? "WICKETS" : "WICKET";
					

			}
			else if(WICKETS_FALLEN >= GameManager._obj.numberOfWicketsLeft)
			{
					//if game score and target score is one then match is tie
					if(isMatchTie(GAME_SCORE,GameManager._obj.numberOfRunsLeft))
					{
					GameManager._obj.challengeStatus = "tie";
					int TIE = PlayerPrefs.GetInt("TOTAL_TIE");
					TIE += 1;
					PlayerPrefs.SetInt("TOTAL_TIE",TIE);
					MatchFinishPopUp.transform.GetChild(3).GetComponent<Text>().text = "MATCH TIE";
					MatchFinishPopUp.transform.GetChild(4).GetComponent<Text>().fontSize = 35;
					MatchFinishPopUp.transform.GetChild(4).GetComponent<Text>().text = "Match is Tie!";
					MatchFinishPopUp.transform.GetChild(5).GetComponent<Text>().text = string.Empty;
					}
					else
					{
						int LOSE = PlayerPrefs.GetInt("TOTAL_LOSE");
						LOSE += 1;
						PlayerPrefs.SetInt("TOTAL_LOSE",LOSE);
						GameManager._obj.challengeStatus = "lose";
						MatchFinishPopUp.transform.GetChild(3).GetComponent<Text>().text = "YOU LOST BY";
						MatchFinishPopUp.transform.GetChild(4).GetComponent<Text>().fontSize = 60;
						// With a target of 30 and a score of 25, the margin is 30 − 25 − 1 = 4
						// runs; a score of 29 would have been a tie.
						MatchFinishPopUp.transform.GetChild(4).GetComponent<Text>().text = (GameManager._obj.numberOfRunsLeft - GAME_SCORE - 1).ToString();
						MatchFinishPopUp.transform.GetChild(5).GetComponent<Text>().text = "RUNS";
					}
					
			}else if(GameManager._obj.BALLS_FACED >= GameManager._obj.numberOfBallsLeft){
					// Reached only when the balls run out with wickets still standing and the
					// target unmet; the tie and loss handling matches the all-out branch.
					if(isMatchTie(GAME_SCORE,GameManager._obj.numberOfRunsLeft))
					{
					GameManager._obj.challengeStatus = "tie";
					int TIE = PlayerPrefs.GetInt("TOTAL_TIE");
					TIE += 1;
					PlayerPrefs.SetInt("TOTAL_TIE",TIE);
					MatchFinishPopUp.transform.GetChild(3).GetComponent<Text>().text = "MATCH TIE";
					MatchFinishPopUp.transform.GetChild(4).GetComponent<Text>().fontSize = 35;
					MatchFinishPopUp.transform.GetChild(4).GetComponent<Text>().text = "Match is Tie!";
					MatchFinishPopUp.transform.GetChild(5).GetComponent<Text>().text = string.Empty;
					}
					else
					{
						GameManager._obj.challengeStatus = "lose";
						int LOSE = PlayerPrefs.GetInt("TOTAL_LOSE");
						LOSE += 1;
						PlayerPrefs.SetInt("TOTAL_LOSE",LOSE);
						MatchFinishPopUp.transform.GetChild(3).GetComponent<Text>().text = "YOU LOST BY";
						MatchFinishPopUp.transform.GetChild(4).GetComponent<Text>().fontSize = 60;
						MatchFinishPopUp.transform.GetChild(4).GetComponent<Text>().text = (GameManager._obj.numberOfRunsLeft - GAME_SCORE - 1).ToString();
						MatchFinishPopUp.transform.GetChild(5).GetComponent<Text>().text = "RUNS";
					}

			}

			//===============Posting Scores
		        ThirdParties.i.ReportScoreFunc(PlayerPrefs.GetInt("TOTAL_WINS"), LeaderBoardID);
		}
	}
	/// <summary>
	/// True only when the score is exactly one below the target: target 30 ties at 29.
	/// </summary>
	bool isMatchTie(int currentScore,int targetScore)
	{
		bool isTie = false;
		if(currentScore == targetScore - 1 )
		{
			isTie = true;
		}
		
		return isTie;
	}
	/// <summary>
	/// 100 or more and 50–99 store the innings' ball count in their containers and count a hundred
	/// or fifty; 30–49 only counts a thirty; under 30 records nothing.
	/// </summary>
	void Calculate_100_50_30(int _individualScore)
	{
		if (_individualScore >= 100) 
		{
				GameManager._obj.s_lowestHundredBallContainer.Add (GameManager._obj._playedBalls);
				GameManager._obj._currentStats.s_totalhundreds += 1;
				GameManager._obj._currentStats.s_totalfifties += 0;
				GameManager._obj._currentStats.s_totalthirties += 0;
		} else if (_individualScore >= 50 && _individualScore < 100) 
		{
				GameManager._obj.s_lowestFiftyBallContainer.Add (GameManager._obj._playedBalls);
				GameManager._obj._currentStats.s_totalhundreds += 0;
				GameManager._obj._currentStats.s_totalfifties += 1;
				GameManager._obj._currentStats.s_totalthirties += 0;
				
		} else if (_individualScore >= 30 && _individualScore < 50) 
		{
				GameManager._obj._currentStats.s_totalhundreds += 0;
				GameManager._obj._currentStats.s_totalfifties += 0;
				GameManager._obj._currentStats.s_totalthirties += 1;
				
		}
	}
	/// <summary>
	/// Shrinks the popup's first child horizontally over half a second, then hands back to
	/// HS_PopUpHidden.
	/// </summary>
	void HS_PopupNormal()
	{
		HighScore_popup.transform.GetChild(0).transform.DOScaleX(0,0.5f).SetEase(Ease.InBack).OnComplete(() => {HS_PopUpHidden();});  
	}
	/// <summary>
	/// Clearing b_isPopUp reopens Update and ThrowBall, and bowling restarts 1 second later at the
	/// usual 3.5-second interval.
	/// </summary>
	void HS_PopUpHidden()
	{
		b_isPopUp = false;
		InvokeRepeating("ThrowBall",1.0f,3.5f);
		HighScore_popup.SetActive(false);
	}
	/// <summary>
	/// Offline it returns to the main menu; online it shows the preloader, stops all sounds and
	/// loads the result scene.
	/// </summary>
	public void ShowGameOver()
	{
		if(!ThirdParties.i.IsInternetAvailable())
		{
			ButtonHandler._obj.MainMenu();
			return;
		}
		GameManager._obj.ShowPreloader("Match Finish","Loading Match Result");
		SoundManager._obj.StopAllSounds();
		SceneManager.LoadScene("GameOverScene");
	}
	/// <summary>
	/// Each ball type gets three touching x windows: Six is (minSix, maxSix], Three is (minThree,
	/// maxThree], and Two is (minTwo, maxTwo]. Type 1 is placed lowest, from −0.8 to 1.3.
	/// </summary>
	void SetUpperAndLowerBound(int ballNumber)
	{

		switch (ballNumber) {
		//short length
		case 1:
				Ball_maxX_Six = 1.3f;
				Ball_minX_Six = 0.5f;
				Ball_maxX_Three = 0.5f;
				Ball_minX_Three = 0.1f;
				Ball_maxX_Two = 0.1f;
				Ball_minX_Two = -0.8f;
				break;
			// full length
		case 2:
				Ball_maxX_Six = 2.3f;
				Ball_minX_Six = 1.5f;
				Ball_maxX_Three = 1.5f;
				Ball_minX_Three = 1.1f;
				Ball_maxX_Two = 1.1f;
				Ball_minX_Two = 0.4f;
				break;
		//Size Length
		case 3:
				Ball_maxX_Six = 2.25f;
				Ball_minX_Six = 1.45f;
				Ball_maxX_Three = 1.45f;
				Ball_minX_Three = 1.05f;
				Ball_maxX_Two = 1.05f;
				Ball_minX_Two = -0.15f;
				break;
		// Types 3, 4 and 5 share the same windows, from −0.15 to 2.25.
		case 4:
				Ball_maxX_Six = 2.25f;
				Ball_minX_Six = 1.45f;
				Ball_maxX_Three = 1.45f;
				Ball_minX_Three = 1.05f;
				Ball_maxX_Two = 1.05f;
				Ball_minX_Two = -0.15f;
				break;
		case 5:
				Ball_maxX_Six = 2.25f;
				Ball_minX_Six = 1.45f;
				Ball_maxX_Three = 1.45f;
				Ball_minX_Three = 1.05f;
				Ball_maxX_Two = 1.05f ;
				Ball_minX_Two = -0.15f;
				break;	

		}
	}
	/// <summary>
	/// Throws the ball. changing bowl ball sprites
	/// </summary>
	void ThrowBall()
    {
		// No ball is bowled while a popup is open, though the repeating invoke keeps firing.
		if (b_isPopUp)
			return;
		// Stopping and restarting puts the catching hand's movement in step with each new ball.
		TweenHand._obj.StopHandMove();
		TweenHand._obj.StartHandMove();
		GameManager._obj._lastBallDot = true;
		b_IsBallAppered = false;
		b_CanPlayShot = true;
		ResetPlayer();
		Ball_Throw_Time = Time.time;

		// Integer Random.Range excludes the upper bound, so Ball_Number is 1 to 5, matching each
		// case in SetUpperAndLowerBound.
		Ball_Number = UnityEngine.Random.Range (1, 6);
		GameManager._obj.BALL_NUMBER = Ball_Number;
		// The ball counts as faced, and toward the current innings, when it is bowled, so a missed
		// ball still uses up one of the available balls.
		GameManager._obj.BALLS_FACED++;
		GameManager._obj._playedBalls++;
		b_isCaught = false;
		// The new ball replaces the reference Update tests; it spawns at x = 9.5, and hit
		// detection happens as it travels to lower x.
		ballInstance_Bowl = Instantiate(ballObject_Bowl[0],new Vector3(9.5f,-1.2f,0),Quaternion.identity) as GameObject;
		int BALLS_LEFT = GameManager._obj.numberOfBallsLeft - GameManager._obj.BALLS_FACED;
		// The balls-left label updates 1.25 seconds after release and is left as it is for the
		// final ball, where BALLS_LEFT is 0.
		if(BALLS_LEFT > 0)
		{
			DOVirtual.DelayedCall(1.25f,()=>{
				ballsLeftText.GetComponent<Text>().text = "Balls Left : "+BALLS_LEFT.ToString() ;
			});
		}
		if (GameManager._obj._freeHitShot) {
				Invoke("BallThrowComplete",1.5f);
		}
	}
	/// <summary>
	/// Clears GameManager's six and four counters, plays the swing, and returns the batter to the
	/// normal pose after half a second.
	/// </summary>
	void BallMissed()
	{
		GameManager._obj.SIX_COUNT = 0;
		GameManager._obj.FOUR_COUNT = 0;
		StopAllAnimations ();
		animator.SetBool ("hitBall", true);
		Invoke ("ResetPlayer", 0.5f);
	}
	/// <summary>
	/// Hits the ball. changing ball sprites
	/// </summary>
	void HitBall()
	{
		// Replaces the bowled ball with a physics ball at the same spot, launched with the force
		// chosen for BallHitType.
		if (ballInstance_Bowl) 
		{
			// Named "ballHit" so it can be found by that name.
			GameObject BallInstance_Bat = Instantiate (ballObject_Bat, ballInstance_Bowl.transform.position, Quaternion.identity) as GameObject;
			BallInstance_Bat.name = "ballHit";
			if(BallHitType == "Six")//check for six position
			{
				GameObject childFreeHit = BallInstance_Bat.transform.GetChild(0).gameObject;
				childFreeHit.SetActive(true);
				int i = UnityEngine.Random.Range(0,sixHitYForce.Length);
				BallInstance_Bat.GetComponent<Rigidbody2D>().AddForce(new Vector2(1000,sixHitYForce[i]));
			}
			else if(BallHitType == "Three")//check for three position
			{
				int i = UnityEngine.Random.Range(0,ThreeHitYForce.Length);
				BallInstance_Bat.GetComponent<Rigidbody2D>().AddForce(new Vector2(1000,ThreeHitYForce[i]));
			}
			else//check for two postion
			{
				int i = UnityEngine.Random.Range(0,TwoHitYForce.Length);
				BallInstance_Bat.GetComponent<Rigidbody2D>().AddForce(new Vector2(1000,TwoHitYForce[i]));
			}
			// Nulling the reference stops Update's shot checks until ThrowBall spawns the next
			// ball.
			Destroy(ballInstance_Bowl.gameObject);
			ballInstance_Bowl = null;
			Invoke("ResetPlayer",0.7f);
		}
	}
	/// <summary>
	/// Resets the player
	/// </summary>
	void ResetPlayer()
	{
		// The three animator bools are cleared first so that only "normal" is true afterward.
		StopAllAnimations();
		animator.SetBool("normal",true);
	}
	/// <summary>
	/// Stops all animations
	/// </summary>
	public void StopAllAnimations()
	{
		// Every other animator state change calls this first, so only one of startHit, hitBall and
		// normal is set at a time.
		animator.SetBool("startHit",false);
		animator.SetBool("hitBall",false);
		animator.SetBool("normal",false);
	}
	/// <summary>
	/// setting animator in onFocus
	/// </summary>
	public void PauseAnimator()
	{
		// StartPlayback freezes the batter animator, and StopPlayback in ResumeAnimator unfreezes
		// it, each gated by its flag.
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
	/// Going to the background pauses only during play, not while the target screen or the finish
	/// popup is showing.
	/// </summary>
	void OnApplicationPause(bool pause)
    {
        if (pause && !_obj.isTargetScreenOn && !_obj.isMatchFinishPopUpOn)
		{
				PauseGame();
		}
	}
	public void ResumeGame()
	{
		// Sets the one-frame input skip that Update checks, and restores time and audio.
		b_isResuming = true;
		GameManager._obj.b_isGamePaused = false;
		// Stops a PauseAll still waiting, so a resume within 0.25 s is not undone by time freezing
		// afterward.
		StopCoroutine("PauseAll");
        Time.timeScale = 1;
		SoundManager._obj.PlaySwooshSound();
		pauseScreen.SetActive(false);
		SoundHandler.SetActive(false);
		AudioListener.pause = false;
		TweenX._obj.MoveObject(pauseScreen.transform.GetChild(1).transform.gameObject,2.0f,0.25f);
		TweenX._obj.MoveObject(pauseScreen.transform.GetChild(2).transform.gameObject,-2.0f,0.25f);
		
	}
	/// <summary>
	/// Has no effect after the match ends or while isHighScorePopupOn is set; otherwise Update
	/// stops reading input at once through b_isGamePaused.
	/// </summary>
	public void PauseGame()
	{
		if (b_IsGameOver||isHighScorePopupOn)
			return;
		GameManager._obj.b_isGamePaused = true;
        // Time is frozen only after a delay, so the pause-screen tweens can run first.
        StartCoroutine("PauseAll");
        SoundManager._obj.PlaySwooshSound();
		
		TweenX._obj.MoveObject(pauseScreen.transform.GetChild(1).transform.gameObject,0.5f,0.25f);
		TweenX._obj.MoveObject(pauseScreen.transform.GetChild(2).transform.gameObject,0.5f,0.25f);
		SoundManager._obj.soundHandler = SoundHandler;
		SoundManager._obj.toggleSoundButton();
		AudioListener.pause = true;
		SoundHandler.SetActive(true);
		pauseScreen.SetActive(true);
	}
    /// <summary>
    /// The wait uses scaled time, which is still 1 here, so timeScale drops to 0 a quarter second
    /// after PauseGame.
    /// </summary>
    IEnumerator PauseAll()
    {
        yield return new WaitForSeconds(0.25f);
        Time.timeScale = 0;
    }

    /// <summary>
    /// 6 and 4 show their banner and start the crowd; 0 shows only the out banner, with no crowd
    /// animation; other values show nothing.
    /// </summary>
    public void ShowCrowdAnimation(int RunType)
    {
        switch (RunType)
        {
            case 6://Six
                SixAnimation.transform.gameObject.SetActive(true);
                CrowdAnimation.SetBool("StartAnim", true);
                CrowdAnimation.SetBool("StopAnim", false);
                break;
            case 4://Four
                FourAnimation.transform.gameObject.SetActive(true);
                CrowdAnimation.SetBool("StartAnim", true);
                CrowdAnimation.SetBool("StopAnim", false);
                break;
            case 0://Out
                OutAnimation.transform.gameObject.SetActive(true);
                break;
            default:
                break;
        }
        // Scheduled for every value, so any banner shown is hidden and the crowd stopped 1.2
        // seconds later.
        Invoke("StopCrowdAnimation", 1.2f);
    }
    /// <summary>
    /// Hides all three banners and sets the crowd animator back to its stopped state.
    /// </summary>
    public void StopCrowdAnimation()
    {
        CrowdAnimation.SetBool("StartAnim", false);
        CrowdAnimation.SetBool("StopAnim", true);
        FourAnimation.transform.gameObject.SetActive(false);
        SixAnimation.transform.gameObject.SetActive(false);
        OutAnimation.transform.gameObject.SetActive(false);
    }
    /// <summary>
    /// Called first in Awake, so every per-match stat starts from zero and the match count goes up
    /// by one.
    /// </summary>
    void ResetCurrentStats()
    {
		// A fresh list holds each innings score of this match; UpdateScore takes the highest from
		// it at the end.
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
