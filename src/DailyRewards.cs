/*
 * Drives a five-day daily reward panel from a server that tracks the player's day number and
 * whether today's reward is taken. Start asks the server for the status and CollectReward posts a
 * claim. Both go through SubmitRewards, which signs the value with a SHA-1 hash and stores the
 * reply's day and flag in fields. It may then slide the panel on screen, and it calls
 * EnableDisableRewards to repaint the slots. When today is already taken, a once-per-second
 * countdown shows the time left until 23:59:59 server time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System;
using UnityEngine.UI;
using DG.Tweening;
using SimpleJSON;

public class DailyRewards : MonoBehaviour {
	
    /// <summary>
    /// Singleton handle set in Start. Other scripts reach the panel through it, so it is null until
    /// this component's Start has run.
    /// </summary>
    public static DailyRewards _obj;
    public string link_daily_rewards;
    /// <summary>
    /// Filled from the server reply. 1 means the reward for currentDay has been collected, and
    /// anything else means it is still open.
    /// </summary>
    private int IsDailyRewardTaken;

    /// <summary>
    /// One-based day from the server. Days 1 to 5 map to slots 0 to 4 under BtnContainer; above 5,
    /// the sixth child is shown instead.
    /// </summary>
    public int currentDay = 1;
    /// <summary>
    /// Text colours put back on slots already collected, replacing the black and white used on the
    /// open slot.
    /// </summary>
    private Color DayTitleOGColor = new Color(6f / 255, 129f / 255, 1, 1);
    private Color rewardBtnOGColor = new Color(1, 1f, 11f / 255, 1);

    public Sprite _originalDayIconImage;
    public Sprite _originalDayBtnImage;
    public Sprite _currentDayIconImage;
    public Sprite _currentDayBtnImage;
    public GameObject _NextRewardPopup;

    /// <summary>
    /// Countdown state: dayEndTime is fixed at 23:59:59, currentTime is the server time of day, and
    /// UpdateTimeRemaining takes a second off remainingTime on each call.
    /// </summary>
    private TimeSpan dayEndTime;
    private TimeSpan currentTime;
    private TimeSpan remainingTime;
	
	// Use this for initialization
	void Start () {
        _obj = this;
        // Cleared so the next repaint with a collected reward recomputes the countdown from fresh
        // server time.
        GameManager._obj.d_server_timeAssigned = false;

        //Check Date from Daily Rewards API (using 786 value)
        if (ThirdParties.i.IsInternetAvailable())
        {
            // Only players with P_REGISTEREDUSER set to 1 trigger the server check here.
            if (PlayerPrefs.GetInt("P_REGISTEREDUSER") == 1)
            {
                
                CheckDateCalculation();
            }
        }
	}

    public void ShowDailyRewards()
    {
        // Without a connection the panel stays where it is and no banner is requested.
        if (!ThirdParties.i.IsInternetAvailable()) 
            return;

        ThirdParties.i.ShowBanner();
        GameManager._obj.d_dailySpin = true;
        // Anchoring at the origin brings the panel into view; HideDailyRewards moves it 1200 units
        // down.
        this.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        EnableDisableRewards();
    }

    public void HideDailyRewards()
    {
        ThirdParties.i.HideBanner();
        GameManager._obj.d_dailySpin = false;
        this.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -1200);
    }

    public void CheckDateCalculation()
    {
        // A status call with spinComplete 0. Unlike CollectReward's value, 786 never sets
        // RewardedScore.
        StartCoroutine(SubmitRewards(786, 0));
    }

    /// <summary>
    /// passsedValue is hashed with the stored key and also sent in clear as hash_str. afterSpin is
    /// sent as spinComplete.
    /// </summary>
    IEnumerator SubmitRewards(int passsedValue,int afterSpin)
    {
        
        string m_hash_key = GetHashKey(passsedValue, PlayerPrefs.GetString("m_key"));
        string m_did = PlayerPrefs.GetString("m_did");
        string m_name = PlayerPrefs.GetString("m_pname");

        string m_hash_str = passsedValue.ToString();
        string m_spincomplete = afterSpin.ToString();
        JSONObject jsonString = new JSONObject();
        jsonString.AddField("hash", m_hash_key);
        jsonString.AddField("dId", m_did);
        jsonString.AddField("pName", m_name);
        jsonString.AddField("hash_str", m_hash_str);
        jsonString.AddField("spinComplete", m_spincomplete);

        byte[] pData = Encoding.UTF8.GetBytes(jsonString.ToString());

        // WWW with a body issues a POST. The coroutine resumes when the response or an error
        // arrives.
        WWW request = new WWW(link_daily_rewards, pData);
        yield return request;
        // On a request error nothing is updated and rewardServerResponse is left unchanged.
        if (request.error != null)
        {
        }
        else
        {
            var N = JSON.Parse(request.text);
            // A reply without a true result keeps the old day and flag, but still sets
            // rewardServerResponse below.
            if (N["result"].AsBool)
            {
                IsDailyRewardTaken = N["rewardtaken"].AsInt;
                currentDay = N["daynumber"].AsInt;
                // Throws if new_date is not a parsable date, which ends the coroutine before the
                // repaint.
                GameManager._obj.server_date_string = DateTime.Parse(N["new_date"].Value);

                // When ShowDailyRewards runs, its repaint sets d_isDailyRewardShown. If both
                // conditions hold, the second one then finds the flag set and does not show the
                // panel again.
                if (IsDailyRewardTaken == 0 && !GameManager._obj.d_isDailyRewardShown)
                { ShowDailyRewards(); }

                 if (N["spinComplete_value"].AsInt == 1 && !GameManager._obj.d_isDailyRewardShown)
                { ShowDailyRewards(); }

                 // Only a collect call sets the score, using the day number the server returned.
                 // Day 3 gives 30, day 5 gives 50, and any later day is capped at 50.
                 if (passsedValue == 123)
                 {
                     if (currentDay <= 5)
                     {
                         GameManager._obj.RewardedScore = currentDay * 10;
                     }
                     else
                     {
                         GameManager._obj.RewardedScore = 50;
                     }
                 }

                // Repaints even when the panel was not shown, so its slots match the latest reply
                // the next time it opens.
                EnableDisableRewards();
                PlayerPrefs.SetInt("RewardsDayNumber", currentDay);
                
            }

            GameManager._obj.rewardServerResponse = true;
        }
             
    }

    /// <summary>
    /// Rebuilds every slot from currentDay and IsDailyRewardTaken, first disabling all five. While
    /// currentDay is 5 or less it must be at least 1, because the open slot is looked up at index
    /// currentDay - 1.
    /// </summary>
    public void EnableDisableRewards()
    {
        for (int i = 0; i < 5; i++)
        {
            this.transform.FindChild("BtnContainer").transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
            this.transform.FindChild("BtnContainer").transform.GetChild(i).GetChild(1).GetComponent<Button>().interactable = false;
            this.transform.FindChild("BtnContainer").transform.GetChild(i).FindChild("CollectBtn").GetComponent<Button>().interactable = false;
            this.transform.FindChild("BtnContainer").transform.GetChild(i).FindChild("disablePatch").gameObject.SetActive(true);
            this.transform.FindChild("BtnContainer").transform.GetChild(i).FindChild("RunNumber").gameObject.SetActive(false);
            this.transform.FindChild("BtnContainer").transform.GetChild(i).FindChild("Arrow").gameObject.SetActive(false);
        }
        this.transform.FindChild("BtnContainer").transform.GetChild(5).gameObject.SetActive(false);
        _NextRewardPopup.SetActive(false);

        // Past day 5, the five day slots are hidden and the sixth child grows to 1.1 times its
        // size over 0.25 seconds.
        if (currentDay > 5)
        {
            //show continue player
            for (int i = 0; i < 5; i++)
            {
                this.transform.FindChild("BtnContainer").transform.GetChild(i).gameObject.SetActive(false);
            }
            this.transform.FindChild("BtnContainer").transform.GetChild(5).gameObject.SetActive(true);
            this.transform.FindChild("BtnContainer").transform.GetChild(5).GetComponent<RectTransform>().DOScale(1.100f, 2.5f / 10);
        }
        else
        {
            // Counts the leading slots to mark COLLECTED. With currentDay 3 and nothing taken,
            // that is slots 0 and 1; with today taken, slots 0 to 2.
            int enablePlayersCount = 0;
            if (IsDailyRewardTaken == 1)
            {
                enablePlayersCount = currentDay;
            }
            else
            {
                enablePlayersCount = currentDay - 1;
            }

            for (int i = 0; i < enablePlayersCount; i++)
            {
                this.transform.FindChild("BtnContainer").transform.GetChild(i).GetChild(1).GetComponent<Button>().interactable = false;
                this.transform.FindChild("BtnContainer").transform.GetChild(i).FindChild("CollectBtn").GetComponent<Button>().interactable = false;
                this.transform.FindChild("BtnContainer").transform.GetChild(i).FindChild("disablePatch").gameObject.SetActive(false);
                this.transform.FindChild("BtnContainer").transform.GetChild(i).FindChild("RunNumber").gameObject.SetActive(true);
                this.transform.FindChild("BtnContainer").transform.GetChild(i).FindChild("DayTitle").GetComponent<Text>().color = DayTitleOGColor;
                this.transform.FindChild("BtnContainer").transform.GetChild(i).FindChild("CollectBtn").GetChild(0).GetComponent<Text>().color = rewardBtnOGColor;
                this.transform.FindChild("BtnContainer").transform.GetChild(i).GetChild(1).GetComponent<Image>().sprite = _originalDayIconImage;
                this.transform.FindChild("BtnContainer").transform.GetChild(i).FindChild("CollectBtn").GetComponent<Image>().sprite = _originalDayBtnImage;
                this.transform.FindChild("BtnContainer").transform.GetChild(i).GetChild(1).GetComponent<RectTransform>().DOScale(1.000f, 2.5f / 10);
                this.transform.FindChild("BtnContainer").transform.GetChild(i).FindChild("Arrow").gameObject.SetActive(true);
                this.transform.FindChild("BtnContainer").transform.GetChild(i).FindChild("CollectBtn").GetChild(0).GetComponent<Text>().text = "COLLECTED";

            }

            // Today is still open, so its slot becomes clickable, gets the current-day sprites and
            // is enlarged.
            if (IsDailyRewardTaken != 1)
            {
                this.transform.FindChild("BtnContainer").transform.GetChild(currentDay - 1).GetChild(1).GetComponent<Button>().interactable = true;
                this.transform.FindChild("BtnContainer").transform.GetChild(currentDay - 1).FindChild("CollectBtn").GetComponent<Button>().interactable = true;
                this.transform.FindChild("BtnContainer").transform.GetChild(currentDay - 1).FindChild("disablePatch").gameObject.SetActive(false);
                this.transform.FindChild("BtnContainer").transform.GetChild(currentDay - 1).FindChild("RunNumber").gameObject.SetActive(true);
                this.transform.FindChild("BtnContainer").transform.GetChild(currentDay - 1).FindChild("DayTitle").GetComponent<Text>().color = Color.black;
                this.transform.FindChild("BtnContainer").transform.GetChild(currentDay - 1).FindChild("CollectBtn").GetChild(0).GetComponent<Text>().color = Color.white;
                this.transform.FindChild("BtnContainer").transform.GetChild(currentDay - 1).GetChild(0).gameObject.SetActive(true);
                this.transform.FindChild("BtnContainer").transform.GetChild(currentDay - 1).GetChild(1).GetComponent<Image>().sprite = _currentDayIconImage;
                this.transform.FindChild("BtnContainer").transform.GetChild(currentDay - 1).FindChild("CollectBtn").GetComponent<Image>().sprite = _currentDayBtnImage;
                this.transform.FindChild("BtnContainer").transform.GetChild(currentDay - 1).GetChild(1).GetComponent<RectTransform>().DOScale(1.100f, 2.5f / 10);
            }
            else
            {
                _NextRewardPopup.SetActive(true);
                // For days 1 to 4, the popup moves horizontally over the next day's slot at index
                // currentDay and keeps its own height. On day 3 it sits above slot 3.
                if(currentDay <= 4)
                {
                    Vector2 l_rewardButtonPostition = this.transform.FindChild("BtnContainer").transform.GetChild(currentDay).GetComponent<RectTransform>().anchoredPosition;
                    Vector2 l_currentPopupPosition = _NextRewardPopup.GetComponent<RectTransform>().anchoredPosition;
                    _NextRewardPopup.GetComponent<RectTransform>().anchoredPosition = new Vector2(l_rewardButtonPostition.x, l_currentPopupPosition.y);
                }
                else
                {
                    // Once day 5 is collected, the popup is centred at (0, 50) and the sixth child
                    // appears in its disabled look. 0 / 10 is integer division, so that scale
                    // applies at once.
                    _NextRewardPopup.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 50);
                    for (int i = 0; i < 5; i++)
                    {
                        this.transform.FindChild("BtnContainer").transform.GetChild(i).gameObject.SetActive(false);
                    }
                    this.transform.FindChild("BtnContainer").transform.GetChild(5).gameObject.SetActive(true);
                    this.transform.FindChild("BtnContainer").transform.GetChild(5).GetComponent<RectTransform>().DOScale(1.100f, 0 / 10);
                    this.transform.FindChild("BtnContainer").transform.GetChild(5).GetChild(0).gameObject.SetActive(false);
                    this.transform.FindChild("BtnContainer").transform.GetChild(5).GetChild(1).GetComponent<Button>().interactable = false;
                    this.transform.FindChild("BtnContainer").transform.GetChild(5).FindChild("CollectBtn").GetComponent<Button>().interactable = false;
                    this.transform.FindChild("BtnContainer").transform.GetChild(5).FindChild("disablePatch").gameObject.SetActive(true);
                    this.transform.FindChild("BtnContainer").transform.GetChild(5).FindChild("RunNumber").gameObject.SetActive(false);
                    this.transform.FindChild("BtnContainer").transform.GetChild(5).FindChild("Arrow").gameObject.SetActive(false);
                }

                dayEndTime = TimeSpan.Parse("23:59:59");

                //Manage Next reward time update

                if (!GameManager._obj.d_server_timeAssigned)
                {
                    // This branch runs once per Start, so later repaints keep the running
                    // countdown. A server time of 20:00:00 gives 03:59:59 left.
                    GameManager._obj.d_server_timeAssigned = true;
                    currentTime = GameManager._obj.server_date_string.TimeOfDay;
                    remainingTime = dayEndTime - currentTime;
                }

			// Cancelling first keeps repeated repaints from starting several timers, each of which
			// would take a second off remainingTime.
			CancelInvoke ("UpdateTimeRemaining");
			InvokeRepeating ("UpdateTimeRemaining", 0, 1);
            }
        	
        }
        // Set on every repaint, which stops SubmitRewards from showing the panel again afterwards.
        GameManager._obj.d_isDailyRewardShown = true;

        
    }

    public void CollectReward()
    {
        // Sends 123 with spinComplete 1. The reply's day then sets RewardedScore, and the panel is
        // repainted.
        StartCoroutine(SubmitRewards(123, 1));
    }

    /// <summary>
    /// score is a float, so an int such as 786 becomes "786" before the key is appended. The SHA-1
    /// digest comes back as 40 lowercase hex characters with the dashes removed.
    /// </summary>
    private string GetHashKey(float score, string key)
    {
        string valueString = score.ToString() + key;

        ASCIIEncoding encoding = new ASCIIEncoding();
        SHA1Managed sha = new SHA1Managed();

        byte[] hashedDataBytes = sha.ComputeHash(encoding.GetBytes(valueString));

        string hashKey = BitConverter.ToString(hashedDataBytes).Replace("-", string.Empty).ToLowerInvariant();

        return hashKey;
    }

    /// <summary>
    /// Runs every second until the server day ends at 00:00:00. remainingTime.ToString() shows
    /// hh:mm:ss.
    /// </summary>
    void UpdateTimeRemaining()
    {
        remainingTime = remainingTime - TimeSpan.Parse("00:00:01");
        // Clamps at zero and stops the repeat, so the text ends on 00:00:00.
        if (remainingTime <= TimeSpan.Zero)
        {
            remainingTime = TimeSpan.Zero;
            CancelInvoke ("UpdateTimeRemaining");
        }
        // Child 1 of the popup holds the label. InvokeRepeating makes its first call at once, so
        // the shown time starts one second below the computed value.
        _NextRewardPopup.transform.GetChild(1).GetComponent<Text>().text = "Next Reward\n" + remainingTime.ToString();
        
    }



}
