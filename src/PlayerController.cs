/*
 * Runs one batting innings of a tap-to-hit cricket game. It bowls a ball every 3.5 s, reads a tap,
 * grades the bowled ball's x position at that moment into a six, three or two zone, and launches a
 * struck ball with force to match. Awake and Start reset the per-innings stats held in GameManager
 * and pick the score limit and leaderboard from the number of wickets chosen. HideLetsPlay and
 * then LetsStart begin bowling through InvokeRepeating("ThrowBall"). UpdateScore takes runs and
 * wickets, refreshes stats and texts, shows the high-score popup and ends the innings at the
 * save-me screen or the result scene. CancelInvoke("ThrowBall") stops bowling, and LetsStart,
 * HS_PopUpHidden or OnSaveMe restart it.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;


/// <summary>
/// Component on the batsman object, reached by other scripts through the static _obj set in Awake;
/// its Animator is fetched in Start and used by every animation helper below.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public static PlayerController _obj;
    /// <summary>
    /// Read only by ResumeAnimator; it starts true and nothing here changes it.
    /// </summary>
    bool b_GameResumed = true;
    /// <summary>
    /// Read only by PauseAnimator; it starts false and nothing here changes it.
    /// </summary>
    bool b_GamePause = false;
    Animator animator;
    public Animator CrowdAnimation;
    public Animator FourAnimation;
    public Animator SixAnimation;
    public Animator OutAnimation;

    public Text wicket_text;
    public GameObject[] saveMeButtons;

    public GameObject SaveMeScreen;

    public Camera _cam;

    public GameObject[] ballObject_Bowl;
    /// <summary>
    /// The delivery currently in flight, or null after HitBall destroys it; Update tests it with
    /// Unity's object-to-bool conversion, which is false once the object is gone.
    /// </summary>
    private GameObject ballInstance_Bowl;

    public GameObject ballObject_Bat;


    /// <summary>
    /// True from an accepted tap until the ball reaches the hit line, where HitBall runs; a tap
    /// outside every zone clears it at once.
    /// </summary>
    bool b_ShotPlayed;
    public bool b_IsGameOver = false;

    GameObject gameBg;
    public GameObject scoreText;
    public GameObject ballsText;
    public GameObject bestScoreText;
    public GameObject wicketsLeftText;

    public GameObject HighScore_popup;

    /// <summary>
    /// Lets the high-score popup show at most once per innings, even though the stored best keeps
    /// rising after it.
    /// </summary>
    bool b_isHighScoreshowed;
    bool isHighScorePopupOn;
    /// <summary>
    /// While true, Update ignores input and ThrowBall returns without bowling; set when the
    /// high-score popup opens, cleared by HS_PopUpHidden.
    /// </summary>
    bool b_isPopUp;


    public GameObject pauseScreen;
    /// <summary>
    /// Allows one tap per delivery: cleared when a tap is taken, set again by ThrowBall.
    /// </summary>
    bool b_CanPlayShot = true;
    public GameObject SoundHandler;
    public GameObject RunsText;

    bool b_HitAnimPlayed;

    bool b_isGameStarted;

    public float Ball_Pitch_Time;

    public GameObject Runs_container_new;

    /// <summary>
    /// Time.time when the current ball was spawned; Update subtracts it to get Ball_Hit_Time.
    /// </summary>
    float Ball_Throw_Time;
    float Ball_Hit_Time;
    public float Ball_Hit_Lower_Bound;
    public float Ball_Hit_Upper_Bound;
    public int Ball_Number;
    float Ball_Distance;
    /// <summary>
    /// Set by Update when a tap lands in a zone and read by HitBall; it is not cleared between
    /// balls.
    /// </summary>
    string BallHitType = string.Empty;
    int GAME_SCORE;
    int WICKETS_FALLEN;
    Vector2 perfectHItTime;
    bool b_IsBallAppered;

    /// <summary>
    /// Vertical force choices for HitBall, one picked at random per hit for its zone; the
    /// horizontal force is always 1000.
    /// </summary>
    int[] sixHitYForce = new int[]{480,520,560,600,640,680,720,760};
    int[] ThreeHitYForce = new int[]{300,340,380,420};
    int[] TwoHitYForce = new int[]{0,40,80,120,160,200,240,270};


    float RotationSpeed = 0.15f;
    float X_Speed = 0.005f;
    float Y_Speed = 0.05f;
    
    /// <summary>
    /// x position the ball must reach before the hit animation starts; Update sets it to -1 on each
    /// accepted tap.
    /// </summary>
    float ShotRange;

    GameObject handPosition;
    float maxValue = 22f;
    int direction = -1;

    public int FREE_HIT_SIX_COUNT;

    bool b_isResuming;
    #region   Ball Range    
    /// <summary>
    /// Zone limits on the bowled ball's x position, filled by SetUpperAndLowerBound for the current
    /// Ball_Number; each zone is open at its min and closed at its max.
    /// </summary>
    float Ball_minX_Six;
    float Ball_maxX_Six;

    float Ball_maxX_Three;
    float Ball_minX_Three;

    float Ball_maxX_Two;
    float Ball_minX_Two;

    int range;
    /// <summary>
    /// Score divided by the milestone interval at the last check, so CheckMileStones can tell when
    /// a new multiple has been passed.
    /// </summary>
    int range1;



    string FirstDigit;
    string SecondDigit;
    string ThirdDigit;
    string FourthDigit;
    string FifthDigit;
    string SixthDigit;
    string LeaderBoardID;


    #endregion
    void Awake()
    {
        _obj = this;
		// Awake resets GameManager's per-innings counters, so it must run before Start and before
		// any UpdateScore call.
		GameManager._obj.HidePreloader();
        
        Time.timeScale=1;
        SoundManager._obj.StopIntroMusic();
        ResetCurrentStats();
        // World position of the screen's top-right corner; the run containers here and the hand
        // endpoints in Start are placed relative to its x.
        GameManager._obj.SCREEN_SIZE = _cam.ScreenToWorldPoint(new Vector2 (Screen.width, Screen.height));
        GameManager._obj.isCountDownOn = true;

        saveMeCount=0;
        GameManager._obj.BALLS_FACED=0;
        GameManager._obj.SIX_COUNT = 0;
        GameManager._obj.FOUR_COUNT = 0;
        GameManager._obj.TOTAL_SIX_COUNT = 0;
        GameManager._obj.TOTAL_FOUR_COUNT = 0;
        GameManager._obj.gamePlayCount++;

        // Caps the play counter at interstitialFrequency so it cannot grow past that value.
        if(GameManager._obj.gamePlayCount > ThirdParties.i.interstitialFrequency){
            GameManager._obj.gamePlayCount = ThirdParties.i.interstitialFrequency;
        }

        GameManager._obj.b_isGamePaused=false;
        CountDownObj.SetActive(true);
        SplitCountDown.SetActive(false);
        FourAnimation.transform.gameObject.SetActive(false);
        SixAnimation.transform.gameObject.SetActive(false);
        OutAnimation.transform.gameObject.SetActive(false);

        // Night mode swaps the background sprite by mode; a mode string that matches neither
        // branch keeps the scene's sprite.
        if(GameManager._obj.b_nightMode)
        {
            GameObject NightBG = GameObject.Find("inGameBg");
            if(GameManager._obj.SelectedMode=="CWC")
            {
                NightBG.GetComponent<SpriteRenderer>().sprite = GameManager._obj.CWC_GameBG;
            }
            else if(GameManager._obj.SelectedMode=="IPL")
            {
                NightBG.GetComponent<SpriteRenderer>().sprite = GameManager._obj.IPL_GameBG;
            }
        }

        // isBannerActiveIngame 0 shows the banner only when device memory exceeds Ram_Size and
        // is_2GB_BannerActive is 1, 1 always shows it, and any other value leaves the banner as it
        // is.
        if(ThirdParties.i.isBannerActiveIngame == 0)
        {
            if(SystemInfo.systemMemorySize > ThirdParties.i.Ram_Size )
            {
                if(ThirdParties.i.is_2GB_BannerActive == 1)
                {
                    ThirdParties.i.ShowBanner();
                }
                else
                {
                    ThirdParties.i.HideBanner();
                }
            }
            else
            {
                ThirdParties.i.HideBanner();
            }
        }

        else if(ThirdParties.i.isBannerActiveIngame == 1)
        {
            ThirdParties.i.ShowBanner();
        }


        SoundManager._obj.soundHandler = SoundHandler;
        SoundManager._obj.toggleSoundButton();

        // Keeps the screen awake and lifts the frame cap for the whole innings.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.targetFrameRate = 300;


        GameObject RunContainer = GameObject.Find("Runs_container");
        RunContainer.transform.position = new Vector3(GameManager._obj.SCREEN_SIZE.x-1.12f,0,0);
        Runs_container_new.transform.position = new Vector3(GameManager._obj.SCREEN_SIZE.x-1.12f,0,0);

        ballsText.GetComponent<Text>().text = "Balls : " + GameManager._obj.BALLS_FACED.ToString();
    }
    /// <summary>
    /// Plays the milestone sound each time the score crosses a multiple of intervalValue. With 50:
    /// a score of 48 gives 48/50 = 0, so nothing plays if range1 is already 0; a jump to 52 gives
    /// 1, which differs, so the sound plays and range1 becomes 1. Integer division means a jump
    /// past two multiples at once still plays the sound only once.
    /// </summary>
    void CheckMileStones(int intervalValue)
    {
        
            if(range1 != GAME_SCORE/intervalValue){
                  SoundManager._obj.PlayMileStoneSound();
            }
            range1 = GAME_SCORE / intervalValue;
        
    }

    /// <summary>
    /// Called when the countdown is dismissed: swaps the countdown objects, starts the hand tween
    /// and launches LetsStart.
    /// </summary>
    public void HideLetsPlay()
    {
        TweenHand._obj.StartHandMove();


        SplitCountDown.SetActive(true);
        CountDownObj.SetActive(false);

        StartCoroutine("LetsStart");
    }
    /// <summary>
    /// Waits 0.65 s, applies any rewarded runs, releases the animator from the playback mode set in
    /// Start, and marks the game started so Update begins reading taps.
    /// </summary>
    IEnumerator LetsStart()
    {
        if(GameManager._obj.SelectedMode=="IPL")
        {
            SoundManager._obj.PlayIPL_Horn();
        }

        SoundManager._obj.PlaySwooshSound();
        yield return new WaitForSeconds(0.65f);

        ApplyReward();

        animator.StopPlayback();
        b_isGameStarted = true;
        // With bonus runs applied, bowling starts only if the bonus did not open the high-score
        // popup (ApplyReward has already saved the new best). Otherwise the popup from UpdateScore
        // starts it through HS_PopUpHidden.
        if(!is_Score_Bonus){
            // First ball after 2 s, then one every 3.5 s until CancelInvoke("ThrowBall").
            InvokeRepeating("ThrowBall",2f,3.5f);
        }else{
            if(!isHighScorePopupOn){
                 InvokeRepeating("ThrowBall",2f,3.5f);
            }
        }
        SoundManager._obj.PlayCrowdSound();
        
    }

    #region FreeHitMethods

    public GameObject CatchingHand;

    public bool b_isCaught;

    public int TEMP_SCORE;

    public int saveMeCount;

    public GameObject CountDownObj;
    public GameObject SplitCountDown;

    public List<Sprite> _FreeHitBallImages;
    public GameObject _FreeHitCounter;
    public GameObject _FreeHitMessage;
    int _blinkCounter;

    #endregion

    public GameObject _DailyPrizeRuns;

    void Start()
    {
        // Endpoints for the hand tween, measured from the right screen edge found in Awake.
        TweenHand._obj.top = new Vector2(GameManager._obj.SCREEN_SIZE.x-3f,4f);
        TweenHand._obj.down = new Vector2(GameManager._obj.SCREEN_SIZE.x-2.5f,-3.5f);

        CatchingHand.transform.position = TweenHand._obj.down;

        is_Score_Bonus = false;

        if(ThirdParties.i.interstitialFrequency == 1)
        {
            ThirdParties.i.RequestInterstitial();
        }

        if(GameManager._obj.SelectedMode=="IPL")
        {
            ThirdParties.i.FlurryGALogEvent("IPL Mode Started");
        }
        else if(GameManager._obj.SelectedMode=="CWC")
        {
            ThirdParties.i.FlurryGALogEvent("CWC Mode Started");
        }
        

        SoundManager._obj.PlayCountDownSound();
        // Only 1, 3, 5 and 10 wickets set a score limit and leaderboard; any other value leaves
        // LeaderBoardID null.
        if(GameManager._obj.WICKETS_SELECTED == 1)
        {
            GameManager._obj.SCORE_LIMIT = ThirdParties.i.wicket1Limit;
            LeaderBoardID = ThirdParties.i.leaderboardID_1;
        }
        else if(GameManager._obj.WICKETS_SELECTED == 3)
        {
            GameManager._obj.SCORE_LIMIT = ThirdParties.i.wicket3Limit;
             LeaderBoardID = ThirdParties.i.leaderboardID_3;
        }
        else if(GameManager._obj.WICKETS_SELECTED == 5)
        {
            GameManager._obj.SCORE_LIMIT = ThirdParties.i.wicket5Limit;
            LeaderBoardID = ThirdParties.i.leaderboardID_5;
        }
        else if(GameManager._obj.WICKETS_SELECTED == 10)
        {
            GameManager._obj.SCORE_LIMIT = ThirdParties.i.wicket10Limit;
            LeaderBoardID = ThirdParties.i.leaderboardID_10;
        }

        HighScore_popup.SetActive(false);

        animator = GetComponent<Animator>();
        // Holds the animator in playback mode so the batsman does not animate before LetsStart
        // calls StopPlayback.
        animator.StartPlayback();
        // Zero runs and wickets fill the score, wickets-left and best texts for the new innings.
        UpdateScore(0,0);
    }
    
    /// <summary>
    /// Set when bonus runs have been added this innings; LetsStart and the high-score popup text
    /// read it.
    /// </summary>
    bool is_Score_Bonus;
    /// <summary>
    /// Adds GameManager's rewarded runs once as a normal scoring call, shows them on the prize
    /// panel, then zeroes RewardedScore so a later call adds nothing.
    /// </summary>
    void ApplyReward()
    {
        if(GameManager._obj.RewardedScore > 0){
            is_Score_Bonus = true;
            
            GameManager._obj.isRewardApplied=true;
            _DailyPrizeRuns.GetComponent<RectTransform>().DOAnchorPos(new Vector2(65,40),0.5f,true);
            _DailyPrizeRuns.transform.FindChild("Runs").GetComponent<Text>().text = "+"+GameManager._obj.RewardedScore;
            UpdateScore(GameManager._obj.RewardedScore,0);
            
            GameManager._obj.RewardedScore=0;
            
        }
    }
    /// <summary>
    /// Slides the prize panel and, if today's spin has not been used, adds _prizeType as runs.
    /// int.Parse throws FormatException unless _prizeType holds an integer string, and
    /// _dailySpinTaken is set either way.
    /// </summary>
    void ShowDailyPrize()
    {
         _DailyPrizeRuns.GetComponent<RectTransform>().DOAnchorPos(new Vector2(65,-50),0.5f,true);
        
        if(!GameManager._obj._dailySpinTaken)
        {
            is_Score_Bonus = true;
             _DailyPrizeRuns.GetComponent<RectTransform>().DOAnchorPos(new Vector2(65,40),0.5f,true);
            _DailyPrizeRuns.transform.FindChild("Runs").GetComponent<Text>().text = "+"+GameManager._obj._prizeType;
            UpdateScore(int.Parse(GameManager._obj._prizeType),0);
            
        }
        GameManager._obj._dailySpinTaken = true;
    }

    float value;
    float minValue=0;
    

    

    /// <summary>
    /// Reads one tap per delivery and, while a shot is in progress, follows the bowled ball to the
    /// hit line.
    /// </summary>
    void Update()
    {
      
        // Skips the one Update right after ResumeGame, so a press in that frame is not read as a
        // shot.
        if(b_isResuming){
            b_isResuming = !b_isResuming;
            return;
        }
        if (GameManager._obj.b_isGamePaused) {
            return;
        }

        if(b_IsGameOver || b_isPopUp){
            return;
        }

        if (Input.GetKeyDown(KeyCode.Mouse0) && b_CanPlayShot)
        {
            if (!b_isGameStarted)
            {
                return;
            }

            // A press while the pause button is the selected UI object is not taken as a shot.
            if (EventSystem.current.currentSelectedGameObject!=null)
            {
                if (EventSystem.current.currentSelectedGameObject.name=="pauseBtn")
                {
                    return;
                }
            }
            
            if (!b_ShotPlayed){
                // No live delivery means there is nothing to hit, so the tap is ignored and
                // b_CanPlayShot stays true.
                if (ballInstance_Bowl != true) 
                {
                    return;
                }
                b_HitAnimPlayed = false;
                SetUpperAndLowerBound(Ball_Number);

                b_CanPlayShot = false;
                Ball_Hit_Time = Time.time - Ball_Throw_Time;
                
                StopAllAnimations();

                ShotRange = -1;
                b_ShotPlayed = true;



                // Grades the ball's x into a zone. For Ball_Number 2: x = 1.8 lies in (1.5, 2.3]
                // and is a six, x = 1.3 is a three, x = 0.6 is a two, and x = 0.3 is not above
                // 0.4, so the shot is a miss. The three zones are adjacent, so any x that passes
                // the outer test matches exactly one of them.
                if(ballInstance_Bowl.transform.position.x<=Ball_maxX_Six && ballInstance_Bowl.transform.position.x > Ball_minX_Two ){
                    if( ballInstance_Bowl.transform.position.x <= Ball_maxX_Six && ballInstance_Bowl.transform.position.x > Ball_minX_Six){
                        BallHitType = "Six";
                    }
                    else if( ballInstance_Bowl.transform.position.x <= Ball_maxX_Three && ballInstance_Bowl.transform.position.x > Ball_minX_Three){
                        BallHitType = "Three";
                    }
                    else if( ballInstance_Bowl.transform.position.x <= Ball_maxX_Two && ballInstance_Bowl.transform.position.x > Ball_minX_Two){
                        BallHitType = "Two";
                    }
                }
                else
                {
                    // A miss uses up the tap, since b_CanPlayShot stays false, and BallMissed
                    // plays the swing.
                    b_ShotPlayed = false;
                    Invoke("BallMissed", 0.05f);
                }
            }
        }

        // After a good tap, the swing starts once the ball passes ShotRange, and the hit happens
        // once it reaches x <= -4.015. Clearing b_ShotPlayed first means HitBall runs once per
        // ball.
        if (b_ShotPlayed && ballInstance_Bowl==true)
        {
            if (ballInstance_Bowl.transform.position.x<=ShotRange && !b_HitAnimPlayed)
            {
                b_HitAnimPlayed = true;
                StopAllAnimations();
                animator.SetBool ("hitBall", true);
            }

            if (ballInstance_Bowl)
            {
                if (ballInstance_Bowl.transform.position.x <= -4.015f && b_ShotPlayed)
                {
                    SoundManager._obj.PlayBallHitSound();
                    b_ShotPlayed = false;
                    HitBall();
                }
            }
        }
    }

    #region FreeHitMethods

    /// <summary>
    /// Slides the six counter off screen and blanks its ball images.
    /// </summary>
    public void HideFreeHitMsg()
    {
        _FreeHitCounter.GetComponent<RectTransform>().DOAnchorPos(new Vector2(0,-100),0.5f,true);
        DisableAllNumber();
    }
    public void ShowFreeHitMsg()
    {
        DisableAllNumber();
        _FreeHitCounter.GetComponent<RectTransform>().DOAnchorPos(new Vector2(0,43),0.5f,true);
    }
    /// <summary>
    /// Resets all six slots under BallContainer to the first sprite with no text; that child needs
    /// at least six children.
    /// </summary>
    void DisableAllNumber()
    {
        GameObject _ballImage = _FreeHitCounter.transform.FindChild("BallContainer").gameObject;
        for(int i =0;i<6;i++)
        {
            _ballImage.transform.GetChild(i).GetComponent<Image>().sprite = _FreeHitBallImages[0];
            _ballImage.transform.GetChild(i).transform.GetComponentInChildren<Text>().text = string.Empty;
        }
    }
    /// <summary>
    /// Marks the first FREE_HIT_SIX_COUNT slots as sixes, so the count must not exceed the number
    /// of children under BallContainer.
    /// </summary>
    public void DisplayCurrentSixes()
    {
        GameObject _ballImage = _FreeHitCounter.transform.FindChild("BallContainer").gameObject;
        for(int i =0;i<_obj.FREE_HIT_SIX_COUNT;i++)
        {
            _ballImage.transform.GetChild(i).GetComponent<Image>().sprite = _FreeHitBallImages[1];
            _ballImage.transform.GetChild(i).transform.GetComponentInChildren<Text>().text = "6";
        }
    }
    /// <summary>
    /// Zeroes the six count and hides the counter only if its popup flag was set.
    /// </summary>
    public void CancelFreeHit()
    {
        _obj.FREE_HIT_SIX_COUNT = 0;
        if(GameManager._obj._freeHitPopUpShown)
        {
            GameManager._obj._freeHitPopUpShown = false;
            _obj.HideFreeHitMsg();
        }
    }
    /// <summary>
    /// Shows the free-hit banner and flashes it every 0.25 s until DisableFreeHit cancels
    /// BlinkText.
    /// </summary>
    public void  EnableFreeHit()
    {
        ThirdParties.i.FlurryGALogEvent("Player Got Free Hit");
        _FreeHitMessage.GetComponent<RectTransform>().DOAnchorPos(new Vector2(0,14),0.5f,true);
        InvokeRepeating("BlinkText",0.25f,0.25f);
    }
    /// <summary>
    /// Swaps background and text colours on each call, even counts giving a red background with
    /// white text; the banner needs at least five Text children.
    /// </summary>
    void BlinkText()
    {
        _blinkCounter++;

        Color c = new Color(237.0f / 255.0f, 50.0f / 255.0f, 55.0f / 255.0f);
        if(_blinkCounter % 2 == 0)
        {
            _FreeHitMessage.GetComponent<Image>().color = c;
            for(int i=0;i<5;i++)
            {
                _FreeHitMessage.transform.GetChild(i).GetComponent<Text>().color = Color.white;
            }
        }
        else
        {
             _FreeHitMessage.GetComponent<Image>().color = Color.white;
            for(int i=0;i<5;i++)
            {
                _FreeHitMessage.transform.GetChild(i).GetComponent<Text>().color = c;
            }
        }

    }
    /// <summary>
    /// Ends a free hit: clears the flag, cancels a pending BallThrowComplete and the blinking, and
    /// slides the banner away.
    /// </summary>
    public void DisableFreeHit()
    {
        GameManager._obj._freeHitShot = false;
        CancelInvoke("BallThrowComplete");
        _FreeHitMessage.GetComponent<RectTransform>().DOAnchorPos(new Vector2(0,-200),0.5f,true);
        CancelInvoke("BlinkText");
        
    }
    
    /// <summary>
    /// Scheduled by ThrowBall 1.5 s into a free-hit delivery, so a free hit lasts a single ball.
    /// </summary>
    void BallThrowComplete()
    {
        DisableFreeHit();
    }
    /// <summary>
    /// Run 2 s after each delivery; if _lastBallDot, which ThrowBall sets, is still true, the
    /// free-hit six count is cancelled.
    /// </summary>
    void CheckForDotBall()
    {
        if(GameManager._obj._lastBallDot)
        {
           CancelFreeHit();

        }
    }
    #endregion
    /// <summary>
    /// Adds runs and at most one wicket. Runs go to the current batsman's total first, so on a
    /// wicket that total includes this ball's runs before it is filed and zeroed.
    /// </summary>
    public void UpdateScore(int score, int wickets)
    {
        
        GameManager._obj._currentStats.s_highestindividualruns += score;
        if(wickets == 1)
        {   
            
            // Files the departing batsman's total as a 100, 50 or 30 before _playedBalls is reset
            // for the next batsman.
            Calculate_100_50_30(GameManager._obj._currentStats.s_highestindividualruns);
            GameManager._obj._playedBalls =  0; 
            GameManager._obj.s_highestIndividualScoreContainer.Add(GameManager._obj._currentStats.s_highestindividualruns);
            GameManager._obj._currentStats.s_totaloutcounter +=1;
            GameManager._obj._currentStats.s_highestindividualruns = 0;
            ShowCrowdAnimation(0);
        }
        if(score == 4)
        {
            GameManager._obj._currentStats.s_totalfours+=1;
            ShowCrowdAnimation(score);
        }
        else if(score == 6)
        {
            GameManager._obj._currentStats.s_totalsixes+=1;
            ShowCrowdAnimation(score);
        }
        
        // TEMP_SCORE counts runs since the last wicket and is passed to the single-wicket score
        // check.
        GAME_SCORE += score;
        
        TEMP_SCORE += score;
        GameManager._obj.ACH_SingleWicketScore(TEMP_SCORE);
        
        // On a free hit a wicket is not added to WICKETS_FALLEN and TEMP_SCORE is kept, though the
        // out bookkeeping above has already run.
        if(GameManager._obj._freeHitShot)
        {
            DisableFreeHit();
        }
        else
        {
            WICKETS_FALLEN += wickets;
            if(wickets == 1)
            {
                
                TweenHand._obj.StopHandMove();
                b_isCaught = true;
                TEMP_SCORE = 0;
                
            }
        }
        
        GameManager._obj.TOTAL_GAME_SCORE +=score;
        // The running total across all games is saved at once on every call.
        PlayerPrefs.SetInt("TOTAL_GAME_SCORE", GameManager._obj.TOTAL_GAME_SCORE);

        if(GameManager._obj.TOTAL_GAME_SCORE >= 10000)
        {
            GameManager._obj.ACH_TotalScore();
        }
        
        
        CheckMileStones(50);
        
        GameManager._obj.GAME_SCORE = GAME_SCORE;
        GameManager._obj.ACH_GameScore();
        wicketsLeftText.GetComponent<Text>().text = "Wickets Left : " + (GameManager._obj.WICKETS_SELECTED - WICKETS_FALLEN).ToString();

        // The innings ends once wickets fallen reach the number chosen. The highest score is taken
        // from the list, which holds at least one entry because the last wicket added one.
        // saveMeCount counts these endings: the first shows the save-me screen, a later one the result.
        if(WICKETS_FALLEN>=GameManager._obj.WICKETS_SELECTED)
        {
            GameManager._obj._currentStats.s_totalRuns=GameManager._obj.GAME_SCORE;
            GameManager._obj._currentStats.s_ballFaced = GameManager._obj.BALLS_FACED;
            GameManager._obj._currentStats.s_highestindividualruns = Mathf.Max(GameManager._obj.s_highestIndividualScoreContainer.ToArray());
            saveMeCount++;
            b_IsGameOver = true;
            CancelInvoke("ThrowBall");
            if (saveMeCount == 1)
            {
                GameManager._obj.b_isSaveMeScreen = true;
                SaveMeScreen.SetActive(true);
            }
            else
            {
                Invoke("ShowGameOver",2f);
            }


            
        }

        scoreText.GetComponent<Text>().text = GameManager._obj.SELECTED_TEAM.ToString() + " : " + GAME_SCORE.ToString();

        // PlayerPrefs.GetInt returns 0 when no best is stored for this wicket count, so the first
        // positive score sets a new best. The best is saved every time it is beaten, but the popup
        // opens only once.
        if(GAME_SCORE > PlayerPrefs.GetInt("wickets_" + GameManager._obj.WICKETS_SELECTED.ToString()))
        {
            if(!b_isHighScoreshowed)
            {
                SoundManager._obj.PlayMileStoneSound();

                b_isPopUp = true;
                
                b_isHighScoreshowed = true;

                if(is_Score_Bonus){
                   HighScore_popup.transform.FindChild("BonusRunsDetails").GetComponent<Text>().text = "Bonus " + GameManager._obj._prizeType + " Runs Added to your score"; 
                }
                else
                {
                    HighScore_popup.transform.FindChild("BonusRunsDetails").GetComponent<Text>().text = string.Empty;
                }
                

                isHighScorePopupOn = true;
                HighScore_popup.SetActive(true);

                HighScore_popup.transform.GetChild(0).transform.DOScaleX(1,0.5f).SetEase(Ease.OutExpo);

                // Bowling stops while the popup shows. After 2 s HS_PopupNormal shrinks it, and
                // HS_PopUpHidden restarts bowling when that tween completes.
                CancelInvoke("ThrowBall");
                Invoke("HS_PopupNormal",2);
            }
            ThirdParties.i.ReportScoreFunc(GAME_SCORE,LeaderBoardID);
            PlayerPrefs.SetInt("wickets_" + GameManager._obj.WICKETS_SELECTED.ToString(), GAME_SCORE);
        }
        
        bestScoreText.GetComponent<Text>().text = "Best : " + PlayerPrefs.GetInt("wickets_" + GameManager._obj.WICKETS_SELECTED.ToString()).ToString();

    }
    /// <summary>
    /// Sorts an innings by size. 57 adds a fifty and records _playedBalls in the fifty list; 120
    /// adds a hundred and records in the hundred list; 35 adds a thirty with no ball count; below
    /// 30 adds nothing.
    /// </summary>
    void Calculate_100_50_30(int _individualScore)
    {
        
        if(_individualScore >= 100)
        {
            GameManager._obj.s_lowestHundredBallContainer.Add(GameManager._obj._playedBalls);
            GameManager._obj._currentStats.s_totalhundreds+=1;
            GameManager._obj._currentStats.s_totalfifties+=0;
            GameManager._obj._currentStats.s_totalthirties+=0;
           
        }
        else if(_individualScore >= 50 && _individualScore < 100)
        {
           
            GameManager._obj.s_lowestFiftyBallContainer.Add(GameManager._obj._playedBalls);
            GameManager._obj._currentStats.s_totalhundreds+=0;
            GameManager._obj._currentStats.s_totalfifties+=1;
            GameManager._obj._currentStats.s_totalthirties+=0;
            
        }
        else if(_individualScore >= 30 && _individualScore < 50)
        {
            GameManager._obj._currentStats.s_totalhundreds+=0;
            GameManager._obj._currentStats.s_totalfifties+=0;
            GameManager._obj._currentStats.s_totalthirties+=1;
            
        }
        
    }
    void HS_PopupNormal()
    {
        HighScore_popup.transform.GetChild(0).transform.DOScaleX(0,0.5f).SetEase(Ease.InExpo).OnComplete(()=>HS_PopUpHidden()); 
    }

    /// <summary>
    /// Clears the popup block and restarts bowling after 1 s.
    /// </summary>
    void HS_PopUpHidden()
    {
        b_isPopUp = false;
        InvokeRepeating("ThrowBall", 1f, 3.5f);
        HighScore_popup.SetActive(false);
        isHighScorePopupOn = false;
    }

    /// <summary>
    /// Shows the loading overlay, stops all sounds and loads the result scene.
    /// </summary>
    void ShowGameOver()
    {
		GameManager._obj.ShowPreloader("Match Finish", "Loading Match Result");
        
        SoundManager._obj.StopAllSounds();
        SceneManager.LoadScene("GameOverScene");
    }

    /// <summary>
    /// Continues after the save-me screen: takes back the given number of wickets, clears the
    /// game-over state and cancels a pending ShowGameOver. saveMeCount stays raised, so the next
    /// innings end goes straight to the result.
    /// </summary>
    public void OnSaveMe(int wickets)
    {
        animator.enabled = true;

        GameManager._obj.b_isSaveMeScreen = false;

        SaveMeScreen.SetActive(false);
        b_IsGameOver = false;

        CancelInvoke("ShowGameOver");
        WICKETS_FALLEN -= wickets;
        wicketsLeftText.GetComponent<Text>().text = "Wickets Left : " + (GameManager._obj.WICKETS_SELECTED - WICKETS_FALLEN).ToString();

        InvokeRepeating("ThrowBall", 2f, 3.5f);
        
    }

    /// <summary>
    /// Sets the three zone ranges for a delivery type. ThrowBall gives Ball_Number 1 to 5; any
    /// other value leaves the previous bounds in place, and types 3 to 5 share the same ranges.
    /// </summary>
    void SetUpperAndLowerBound(int ballNumber)
    {
        switch (ballNumber)
        {
            case 1:
                Ball_maxX_Six = 1.30f;
                Ball_minX_Six = 0.50f;

                Ball_maxX_Three = 0.50f;
                Ball_minX_Three = 0.10f;

                Ball_maxX_Two = 0.10f;
                Ball_minX_Two = -0.80f;
                break;
            case 2:
                Ball_maxX_Six = 2.30f;
                Ball_minX_Six = 1.50f;

                Ball_maxX_Three = 1.50f;
                Ball_minX_Three = 1.10f;

                Ball_maxX_Two = 1.10f;
                Ball_minX_Two = 0.40f;
                break;
            case 3:
                Ball_maxX_Six = 2.25f;
                Ball_minX_Six = 1.45f;

                Ball_maxX_Three = 1.45f;
                Ball_minX_Three = 1.05f;

                Ball_maxX_Two = 1.05f;
                Ball_minX_Two = -0.15f;
                break;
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

                Ball_maxX_Two = 1.05f;
                Ball_minX_Two = -0.15f;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Bowls one delivery: restarts the hand tween, rearms the dot-ball check and the tap, draws a
    /// type with Random.Range(1, 6), which gives 1 to 5, counts the ball and spawns it.
    /// </summary>
    void ThrowBall()
    {
        if(b_isPopUp){
            return;
        }

        TweenHand._obj.StopHandMove();
        TweenHand._obj.StartHandMove();

        // Only one dot-ball check is pending at a time; the earlier one is cancelled before this
        // ball schedules its own.
        CancelInvoke("CheckForDotBall");
        GameManager._obj._lastBallDot = true;
        b_IsBallAppered = false;
        b_CanPlayShot = true;

        ResetPlayer();
        Ball_Throw_Time = Time.time;
        Ball_Number = Random.Range(1, 6);
        GameManager._obj.BALL_NUMBER = Ball_Number;
        GameManager._obj.BALLS_FACED++;
        GameManager._obj._playedBalls++;
        b_isCaught = false;

        ballInstance_Bowl = Instantiate(ballObject_Bowl[0],new Vector3(9.5f,(-1.2f),0), Quaternion.identity) as GameObject;

        // The balls text updates 1.25 s after the spawn rather than at once.
        DOVirtual.DelayedCall(1.25f,()=>{
            ballsText.GetComponent<Text>().text = "Balls : " + GameManager._obj.BALLS_FACED.ToString();
        });
        Invoke("CheckForDotBall",2);

        if(GameManager._obj._freeHitShot)
        {
            Invoke("BallThrowComplete",1.5f);
        }
         
    }

    /// <summary>
    /// Resets GameManager's six and four counters and the free-hit count, plays the swing, and
    /// returns to the idle pose after 0.5 s.
    /// </summary>
    void BallMissed()
    {
        GameManager._obj.SIX_COUNT = 0;
        GameManager._obj.FOUR_COUNT = 0;
        CancelFreeHit();
        StopAllAnimations();
        animator.SetBool("hitBall", true);
        Invoke("ResetPlayer", 0.5f);

    }

    /// <summary>
    /// Replaces the bowled ball with a struck ball at the same spot. Six hits also turn on the
    /// struck ball's first child, and the vertical force comes from the table for the zone, with
    /// two as the fallback for any other type.
    /// </summary>
    void HitBall()
    {
        if (ballInstance_Bowl)
        {       
            GameObject hitBall = Instantiate (ballObject_Bat, ballInstance_Bowl.transform.position, Quaternion.identity) as GameObject;
			hitBall.name = "ballHit";
            if (BallHitType == "Six") {
                hitBall.transform.GetChild(0).gameObject.SetActive(true);
                int sixHitIndex = Random.Range(0,sixHitYForce.Length);
                hitBall.GetComponent<Rigidbody2D>().AddForce (new Vector2 (1000,sixHitYForce[sixHitIndex]));
                
            } else if (BallHitType == "Three") {
                int threeHitIndex = Random.Range(0,ThreeHitYForce.Length);
                hitBall.GetComponent<Rigidbody2D>().AddForce (new Vector2 (1000,ThreeHitYForce[threeHitIndex]));
                
            } else {
                int twoHitIndex = Random.Range(0,TwoHitYForce.Length);
                hitBall.GetComponent<Rigidbody2D>().AddForce (new Vector2 (1000,TwoHitYForce[twoHitIndex]));
                
            }
            
            Destroy (ballInstance_Bowl.gameObject);
            ballInstance_Bowl=null;

            Invoke ("ResetPlayer", 0.7f);
        }
    }

    /// <summary>
    /// The "normal" flag alone returns the batsman to the idle pose; the other flags are cleared
    /// first.
    /// </summary>
    void ResetPlayer()
    {
        StopAllAnimations();
        animator.SetBool("normal", true);
    }

    /// <summary>
    /// Clears every animator flag so a single one can be set after it.
    /// </summary>
    public void StopAllAnimations()
    {
        animator.SetBool ("startHit", false);
        animator.SetBool ("hitBall", false);
        animator.SetBool ("normal", false);
    }

    public void PauseAnimator()
    {
        if (b_GamePause)
        {
            animator.StartPlayback();
        }
    }

    public void ShowOutAnim()
    {
        OutAnimation.transform.gameObject.SetActive(true);
    }
    public void ResumeAnimator()
    {
        if (b_GameResumed)
        {
            animator.StopPlayback();
        }
    }

    /// <summary>
    /// Pauses when the app loses focus, except while the save-me screen is up; PauseGame also
    /// refuses when the game is over or the high-score popup is open.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            if (!GameManager._obj.b_isSaveMeScreen)
            {
                PauseGame();
            }
        }
    }

    /// <summary>
    /// Stopping PauseAll matters when resume comes within 0.25 s of pausing; otherwise that
    /// coroutine would set timeScale to 0 after this call had set it to 1.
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
        SoundManager._obj.PlaySwooshSound();
        TweenX._obj.MoveObject(pauseScreen.transform.GetChild(1).transform.gameObject, 2, 0.25f);
        TweenX._obj.MoveObject(pauseScreen.transform.GetChild(2).transform.gameObject, -2, 0.25f);
    }

    /// <summary>
    /// Opens the pause panel and freezes audio at once, but time only after PauseAll's 0.25 s
    /// delay, so the panel tweens can run before timeScale becomes 0.
    /// </summary>
    public void PauseGame()
    {
        if(b_IsGameOver||isHighScorePopupOn){
            return;
        }
        GameManager._obj.b_isGamePaused = true;
        StartCoroutine("PauseAll");
        SoundManager._obj.PlaySwooshSound();
        TweenX._obj.MoveObject(pauseScreen.transform.GetChild(1).transform.gameObject, 0.5f, 0.25f);
        TweenX._obj.MoveObject(pauseScreen.transform.GetChild(2).transform.gameObject, 0.5f, 0.25f);
        SoundManager._obj.soundHandler = SoundHandler;
        SoundManager._obj.toggleSoundButton();
        AudioListener.pause = true;
        SoundHandler.SetActive(true);
        SoundManager._obj.PlaySwooshSound();

        pauseScreen.SetActive(true);
    }

    /// <summary>
    /// Started by name so ResumeGame can stop it by the same name.
    /// </summary>
    IEnumerator PauseAll()
    {
        yield return new WaitForSeconds(0.25f);
        Time.timeScale = 0;
    }

    /// <summary>
    /// 6 and 4 show their overlay and start the crowd, 0 shows the out overlay, and any value
    /// schedules StopCrowdAnimation 1.2 s later.
    /// </summary>
    public void ShowCrowdAnimation(int RunType)
    {
        if(RunType == 6)
        {
            SixAnimation.transform.gameObject.SetActive(true);
            CrowdAnimation.SetBool("StartAnim",true);
            CrowdAnimation.SetBool("StopAnim",false);
        }
        else if(RunType == 4){
            FourAnimation.transform.gameObject.SetActive(true);
            CrowdAnimation.SetBool("StartAnim",true);
            CrowdAnimation.SetBool("StopAnim",false);
        }
        else if(RunType == 0){
            OutAnimation.transform.gameObject.SetActive(true);
        }
        
        Invoke("StopCrowdAnimation",1.2f);
    }

    /// <summary>
    /// Stops the crowd and hides all three overlays, whichever one was shown.
    /// </summary>
    public void StopCrowdAnimation()
    {
        CrowdAnimation.SetBool("StartAnim",false);
        CrowdAnimation.SetBool("StopAnim",true);
        FourAnimation.transform.gameObject.SetActive(false);
        SixAnimation.transform.gameObject.SetActive(false);
        OutAnimation.transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// Counts a new match, zeroes this innings' stats and achievement flags, and gives a fresh list
    /// for batsman totals, which UpdateScore needs at least one entry in before taking Mathf.Max at
    /// the innings end.
    /// </summary>
    void ResetCurrentStats()
    {
        GameManager._obj.s_highestIndividualScoreContainer = new List<int>();
        GameManager._obj._currentStats.s_totalmatches 		   +=1;
        GameManager._obj._currentStats.s_totalRuns             =0;
        GameManager._obj._currentStats.s_ballFaced             =0;
        GameManager._obj._currentStats.s_totaloutcounter       =0;
        GameManager._obj._currentStats.s_highestindividualruns =0;
        GameManager._obj._currentStats.s_totalhundreds         =0;
        GameManager._obj._currentStats.s_ballsforhundred       =0;
        GameManager._obj._currentStats.s_totalfifties          =0;
        GameManager._obj._currentStats.s_ballsforfifty         =0;
        GameManager._obj._currentStats.s_totalthirties         =0;
        GameManager._obj._currentStats.s_totalsixes            =0;
        GameManager._obj._currentStats.s_totalfours            =0;
        GameManager._obj._currentStats.s_catchout              =0;
        GameManager._obj._currentStats.s_bowledout             =0;
        // Achievements
        GameManager._obj.is_100_Crossed =  false;
        GameManager._obj.is_50_Crossed  = false;
        GameManager._obj.is_30_Crossed  = false;
        
    }
}
