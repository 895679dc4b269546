/*
 * Drives a leaderboard and career-stats panel that trades JSON with a web service and fills Unity
 * UI with the replies. Start decides, from PlayerPrefs and the scene, whether to register the
 * device or submit the score and stats. Each request is a coroutine that posts a JSON body through
 * WWW to one of the inspector-set links, and score and stats posts carry a SHA1 hash of the score
 * joined to the key saved at registration. SetTypeWiseLeaderBoard and SetWicketWiseLeaderboard
 * choose which of eight cached lists to draw, fetching through GetLeaderBoard when needed, and
 * SetLeaderboardData writes rows into pooled strip objects. The career view instead calls
 * GetStatistics, stores the reply on GameManager and shows it through SetPersonalStats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Security.Cryptography;
using System;
using System.Text;
using SimpleJSON;

/// <summary>
/// Used as a per-scene singleton through _obj; button lookups depend on the child order under
/// buttonsParent (5 to 8 are the 1, 3, 5 and 10 wicket buttons, 10 and 11 the daily and all-time
/// tabs, 12 the career element, the last child the back button).
/// </summary>
public class LeaderboardData : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so the most recently awakened instance is the one other scripts reach.
	/// </summary>
	public static LeaderboardData _obj;

	/// <summary>
	/// Pool of instantiated row objects, grown by SetGridSize and never shrunk; rows past the
	/// current count are deactivated rather than destroyed.
	/// </summary>
	List<GameObject> LeaderboardStripArray;
	public GameObject m_strip;
	public GameObject _parentLeaderboardData;

	public GameObject youRank;

	public Transform buttonsParent;
	public Transform teamLeaderboard;

	/// <summary>
	/// Each link is set in the inspector and used by exactly one kind of request: registration,
	/// score submission, leaderboard fetch, stats submission and stats fetch.
	/// </summary>
	public string link_register_user;
	public string link_update_score;
	public string link_get_leaderboard;
	public string link_update_personal_stats;
	public string get_personal_stats;

	/// <summary>
	/// Filled from SystemInfo.deviceUniqueIdentifier in RegisterUser and sent as the uid field.
	/// </summary>
	private string m_uID;
	public string m_userName;
	/// <summary>
	/// Holds the entry count of the all-time list from the latest successful fetch; both
	/// assignments in GetLeaderBoard use that count.
	/// </summary>
	public int TOTAL_PLAYERS;

	/// <summary>
	/// The player's own row as returned by the server, kept as raw strings; m_myScore must parse as
	/// a number because SetLeaderboardData feeds it to float.Parse.
	/// </summary>
	public struct RankData
	{
		public string m_myRank;
		public string m_myName;
		public string m_myScore;
		public string m_myBalls;
	}
	/// <summary>
	/// Daily own-rank rows, one per wicket count, filled from the positionDaily part of a fetch.
	/// </summary>
	public RankData rankDaily_1_wicket;
	public RankData rankDaily_3_wicket;
	public RankData rankDaily_5_wicket;
	public RankData rankDaily_10_wicket;

	/// <summary>
	/// All-time own-rank rows, filled from the position part of a fetch.
	/// </summary>
	public RankData rank_1_wicket;
	public RankData rank_3_wicket;
	public RankData rank_5_wicket;
	public RankData rank_10_wicket;

	/// <summary>
	/// One leaderboard line in server order, all values kept as the strings the server sent.
	/// </summary>
	public struct SetLeaderboradData
	{
		public string s_name;
		public string s_score;
		public string s_balls;
	}

	/// <summary>
	/// All-time lists keyed by wicket count; an empty list is what makes SetWicketWiseLeaderboard
	/// fetch from the server.
	/// </summary>
	public List<SetLeaderboradData> m_LeaderboardData_1;
	public List<SetLeaderboradData> m_LeaderboardData_3;
	public List<SetLeaderboradData> m_LeaderboardData_5;
	public List<SetLeaderboradData> m_LeaderboardData_10;

	/// <summary>
	/// Daily lists, only ever filled by the same fetch that fills the matching all-time list.
	/// </summary>
	public List<SetLeaderboradData> m_LeaderboardData_Daily_1;
	public List<SetLeaderboradData> m_LeaderboardData_Daily_3;
	public List<SetLeaderboradData> m_LeaderboardData_Daily_5;
	public List<SetLeaderboradData> m_LeaderboardData_Daily_10;

	/// <summary>
	/// Date state used by Start to decide whether today's zero-score daily submission is still due.
	/// </summary>
	private DateTime curDateTime;
	private DateTime lastDateTime;
	private bool b_dateChanged;

	public GameObject m_leaderboard;
	public GameObject Lb_BG;
	public GameObject Career_BG;
	public Sprite _btnSprite;
	public Sprite _btnOriginalSprite;
	public Sprite _dailySelectedSprite;
	public Sprite _alltimeSelectedSprite;
	public Sprite _careerSelectedSprite;
	public Sprite _1WicketSelectSprite;
	public Sprite _3WicketSelectSprite;
	public Sprite _5WicketSelectSprite;
	public Sprite _10WicketSelectSprite;

	public Sprite BtnOriginalSprite;
	public Sprite BtnSelectSprite;

	public Sprite _dailyOriginalSprite;
	public Sprite _alltimeOriginalSprite;
	public Sprite _careerOriginalSprite;
	public Sprite _1WicketOriginalSprite;
	public Sprite _3WicketOriginalSprite;
	public Sprite _5WicketOriginalSprite;
	public Sprite _10WicketOriginalSprite;
	public Sprite backBtn_LB_Sprite;
	public Sprite backBtn_Career_Sprite;

	public GameObject _scrollView;
	public GameObject _heading;
	public GameObject _yourScore;
	public GameObject _1Wicket;
	public GameObject _3Wicket;
	public GameObject _5Wicket;
	public GameObject _10Wicket;
	public GameObject _StatsRecord;

	/// <summary>
	/// Names longer than this are cut to this many characters and get "..." appended; with 12, a
	/// 15-character name shows as its first 12 characters plus the dots.
	/// </summary>
	public int maxNameLength = 12;
	string filterStr = "QM";

	/// <summary>
	/// The wicket count currently shown; only 1, 3, 5 and 10 select a list, any other value leaves
	/// the grid empty.
	/// </summary>
	int selectedWicket;
	/// <summary>
	/// Set true only after a successful fetch in GameOverScene.
	/// </summary>
	public bool isLeaderboardFetched;

	/// <summary>
	/// 0 shows the daily lists, 1 the all-time lists and 2 the career statistics; it starts at 0,
	/// so the daily tab is highlighted first.
	/// </summary>
	public int lb_type;

	/// <summary>
	/// GameManager._obj must already exist here, since both the highlighted button and
	/// selectedWicket come from its WICKETS_SELECTED.
	/// </summary>
	void Awake()
	{
		_obj = this;

		// For example WICKETS_SELECTED 3 marks child 6 with the 3-wicket selected sprite; a value
		// outside 1, 3, 5, 10 highlights nothing.
		if (GameManager._obj.WICKETS_SELECTED == 1)
		{
			SwapImage(buttonsParent.GetChild(5).GetComponentsInChildren<Image>(), 1);
		}
		else if (GameManager._obj.WICKETS_SELECTED == 3)
		{
			SwapImage(buttonsParent.GetChild(6).GetComponentsInChildren<Image>(), 3);
		}
		else if (GameManager._obj.WICKETS_SELECTED == 5)
		{
			SwapImage(buttonsParent.GetChild(7).GetComponentsInChildren<Image>(), 5);
		}
		else if (GameManager._obj.WICKETS_SELECTED == 10)
		{
			SwapImage(buttonsParent.GetChild(8).GetComponentsInChildren<Image>(), 10);
		}

		selectedWicket = GameManager._obj.WICKETS_SELECTED;

		// Moving child 3 to index 4 swaps it with child 4, leaving indexes 5 and up, which
		// SwapImage relies on, where they were.
		buttonsParent.GetChild(3).SetSiblingIndex(4);

		m_LeaderboardData_1 = new List<SetLeaderboradData>();
		m_LeaderboardData_3 = new List<SetLeaderboradData>();
		m_LeaderboardData_5 = new List<SetLeaderboradData>();
		m_LeaderboardData_10 = new List<SetLeaderboradData>();

		m_LeaderboardData_Daily_1 = new List<SetLeaderboradData>();
		m_LeaderboardData_Daily_3 = new List<SetLeaderboradData>();
		m_LeaderboardData_Daily_5 = new List<SetLeaderboradData>();
		m_LeaderboardData_Daily_10 = new List<SetLeaderboradData>();

		// SubmitScore, SubmitScoreDaily and their hashes read GAME_SCORE_NEW, so it is copied from
		// GAME_SCORE before Start sends anything.
		GameManager._obj.GAME_SCORE_NEW = GameManager._obj.GAME_SCORE;

		// SetGridSize adds to this pool, so it must exist before any leaderboard is drawn.
		LeaderboardStripArray = new List<GameObject>();
	}

	/// <summary>
	/// Resets every wicket button and both tabs to their unselected sprites and white text, then
	/// marks the tab for lb_type and the wicket button for num; btnImage comes from
	/// GetComponentsInChildren, so it includes the button's own Image as well as its children's.
	/// </summary>
	void SwapImage(Image[] btnImage, int num)
	{
		Image img1 = buttonsParent.GetChild(5).GetComponent<Image>();
		Image img_3 = buttonsParent.GetChild(6).GetComponent<Image>();
		Image img_5 = buttonsParent.GetChild(7).GetComponent<Image>();
		Image img_10 = buttonsParent.GetChild(8).GetComponent<Image>();
		Image img_daily = buttonsParent.GetChild(10).GetComponent<Image>();
		Image img_alltime = buttonsParent.GetChild(11).GetComponent<Image>();

		Image sprite1 = buttonsParent.GetChild(10).GetChild(0).GetComponent<Image>();
		Image sprite2 = buttonsParent.GetChild(11).GetChild(0).GetComponent<Image>();
		// The last child of buttonsParent is taken as the back button, whatever the child count.
		Image imgCancel = buttonsParent.GetChild(buttonsParent.childCount - 1).GetComponent<Image>();

		img1.sprite = _1WicketOriginalSprite;
		img_3.sprite = _3WicketOriginalSprite;
		img_5.sprite = _5WicketOriginalSprite;
		img_10.sprite = _10WicketOriginalSprite;
		img_daily.sprite = _dailyOriginalSprite;
		img_alltime.sprite = _alltimeOriginalSprite;

		sprite1.sprite = BtnOriginalSprite;
		sprite2.sprite = BtnOriginalSprite;
		imgCancel.sprite = backBtn_LB_Sprite;

		// These images first get _btnSprite; the num branches below overwrite it, so only a num
		// outside 1, 3, 5, 10 leaves _btnSprite showing.
		foreach (Image img in btnImage)
		{
			img.sprite = _btnSprite;
		}
		buttonsParent.GetChild(5).transform.GetChild(0).GetComponent<Text>().color = Color.white;
		buttonsParent.GetChild(6).transform.GetChild(0).GetComponent<Text>().color = Color.white;
		buttonsParent.GetChild(7).transform.GetChild(0).GetComponent<Text>().color = Color.white;
		buttonsParent.GetChild(8).transform.GetChild(0).GetComponent<Text>().color = Color.white;
		buttonsParent.GetChild(10).transform.GetChild(0).GetChild(0).GetComponent<Text>().color = Color.white;
		buttonsParent.GetChild(11).transform.GetChild(0).GetChild(0).GetComponent<Text>().color = Color.white;

		// Tabs visible and element 12 hidden is the leaderboard layout; SwapImagesForCareer sets
		// the reverse.
		buttonsParent.GetChild (10).gameObject.SetActive (true);
		buttonsParent.GetChild (11).gameObject.SetActive (true);
		buttonsParent.GetChild (12).gameObject.SetActive (false);

		Lb_BG.SetActive (true);
		Career_BG.SetActive (false);

		// lb_type 2 leaves both tabs in their unselected look.
		if (lb_type == 0)
		{
			img_daily.sprite = _dailySelectedSprite;
			sprite1.sprite = BtnSelectSprite;
			buttonsParent.GetChild(10).transform.GetChild(0).GetChild(0).GetComponent<Text>().color = Color.yellow;
		}
		else if (lb_type == 1)
		{
			img_alltime.sprite = _alltimeSelectedSprite;
			sprite2.sprite = BtnSelectSprite;
			buttonsParent.GetChild(11).transform.GetChild(0).GetChild(0).GetComponent<Text>().color = Color.yellow;
		}
		else if (lb_type == 2)
		{
		}

		if (num == 1)
		{
			buttonsParent.GetChild(5).transform.GetChild(0).GetComponent<Text>().color = Color.black;
			foreach (Image img in btnImage)
			{
				img.sprite = _1WicketSelectSprite;
			}
		}
		else if (num == 3)
		{
			buttonsParent.GetChild(6).transform.GetChild(0).GetComponent<Text>().color = Color.black;
			foreach (Image img in btnImage)
			{
				img.sprite = _3WicketSelectSprite;
			}
		}
		else if (num == 5)
		{
			buttonsParent.GetChild(7).transform.GetChild(0).GetComponent<Text>().color = Color.black;
			foreach (Image img in btnImage)
			{
				img.sprite = _5WicketSelectSprite;
			}
		}
		else if (num == 10)
		{
			buttonsParent.GetChild(8).transform.GetChild(0).GetComponent<Text>().color = Color.black;
			foreach (Image img in btnImage)
			{
				img.sprite = _10WicketSelectSprite;
			}
		}
	}

	/// <summary>
	/// Switches the button area to the career layout: tabs reset and hidden, element 12 and the
	/// career background shown, back button given its career sprite; wicket buttons are not
	/// touched.
	/// </summary>
	void SwapImagesForCareer()
	{
		Image img_daily = buttonsParent.GetChild(10).GetComponent<Image>();
		Image img_alltime = buttonsParent.GetChild(11).GetComponent<Image>();
		Image imgCancel = buttonsParent.GetChild(buttonsParent.childCount - 1).GetComponent<Image>();

		img_daily.sprite = _dailyOriginalSprite;
		img_alltime.sprite = _alltimeOriginalSprite;
		imgCancel.sprite = backBtn_Career_Sprite;

		Lb_BG.SetActive (false);
		Career_BG.SetActive (true);

		buttonsParent.GetChild (10).gameObject.SetActive (false);
		buttonsParent.GetChild (11).gameObject.SetActive (false);
		buttonsParent.GetChild (12).gameObject.SetActive (true);
	}

	/// <summary>
	/// Network work runs only in GameOverScene with internet; registered players submit their
	/// match, unregistered ones register first, and RegisterUser repeats the same submissions once
	/// it succeeds.
	/// </summary>
	void Start()
	{
		if(ThirdParties.i.IsInternetAvailable() && SceneManager.GetActiveScene().name == "GameOverScene")
		{
			if(PlayerPrefs.GetInt("P_REGISTEREDUSER") == 1)
			{
				// The score is only submitted for these two modes, while stats go up for every
				// mode.
				if (GameManager._obj.SelectedMode == "CWC" || GameManager._obj.SelectedMode == "IPL")
				{
					m_SubmitScore();
				}

				//Submit your stats(always)
				SubmitCurrentStats();
			}
			else
			{
				m_RegisterGamer();
			}
		}
		else
		{
			// GameObject.Find only returns active objects, so this hides the panel only if it is
			// active at this point.
			if(GameObject.Find("Leaderboard"))
			{
				if(SceneManager.GetActiveScene().name == "GameOverScene")
				{
					GameObject.Find("Leaderboard").SetActive(false);
				}
			}
		}

		// LAST_DATE is written with DateTime.ToString and read back with DateTime.Parse, both in
		// the current culture; on first run it is seeded with now, so no day change is seen.
		curDateTime = System.DateTime.Now;
		string last_date = PlayerPrefs.GetString("LAST_DATE");
		if (last_date == string.Empty)
		{
			last_date = curDateTime.ToString();
			PlayerPrefs.SetString("LAST_DATE", curDateTime.ToString());
		}
		lastDateTime = DateTime.Parse(last_date);

		// Only calendar dates are compared, so 23:59 yesterday against 00:01 today counts as a new
		// day while any two times on the same day do not.
		if (lastDateTime.Date < curDateTime.Date)
		{
			b_dateChanged = true;
		}

		// Fires when no daily submission has succeeded yet or a new day has begun; LAST_DATE only
		// moves forward for registered players, so for others the day-change test keeps passing.
		if (PlayerPrefs.GetInt("DAILY_SUBMIT") == 0 || b_dateChanged)
		{
			if(PlayerPrefs.GetInt("P_REGISTEREDUSER") == 1)
			{
				last_date = curDateTime.ToString();
				PlayerPrefs.SetString("LAST_DATE", curDateTime.ToString());
				// Sends a zero score with zero balls for the 1, 3 and 5 wicket levels; the three
				// coroutines run independently and any one success sets DAILY_SUBMIT.
				StartCoroutine(SubmitScoreDaily("1", 0, "0"));
				StartCoroutine(SubmitScoreDaily("3", 0, "0"));
				StartCoroutine(SubmitScoreDaily("5", 0, "0"));
			}
		}
	}

	/// <summary>
	/// Sizes the row pool from the all-time list for selectedWicket, whatever lb_type is;
	/// SetLeaderboardData then indexes rows by position in the list it is given, so the pool must
	/// hold at least that many rows.
	/// </summary>
	void SetGridSize()
	{
		int size_count = 0;

		if (selectedWicket == 1)
			size_count = m_LeaderboardData_1.Count;
		else if (selectedWicket == 3)
			size_count = m_LeaderboardData_3.Count;
		else if (selectedWicket == 5)
			size_count = m_LeaderboardData_5.Count;
		else if (selectedWicket == 10)
			size_count = m_LeaderboardData_10.Count;
		
		for (int i = 0; i < size_count; i++)
		{
			// The pool size is rechecked on each pass, so with 3 rows and 5 entries two rows are
			// added and the remaining passes do nothing.
			if (LeaderboardStripArray.Count < size_count)
			{
				GameObject go = Instantiate(m_strip, new Vector3(0, 0, 0), Quaternion.identity);
				go.transform.SetParent(_parentLeaderboardData.transform);
				go.transform.localScale = new Vector3(1, 1, 1);

				LeaderboardStripArray.Add(go);
			}
		}
		for (int i = 0; i < LeaderboardStripArray.Count; i++)
			LeaderboardStripArray[i].SetActive(i < size_count);

		// This object's own height grows 33 units per entry beyond ten, e.g. 14 entries give 4 *
		// 33 = 132; at ten or fewer the previous size is left unchanged.
		RectTransform rt = transform.GetComponent<RectTransform>();
		if (size_count > 10)
		{
			var countDiff = size_count - 10;
			rt.sizeDelta = new Vector2(0, countDiff * 33f);
		}
	}
	
	/// <summary>
	/// Tab handler: stores the type, then redraws the current wicket count so the new type takes
	/// effect.
	/// </summary>
	public void SetTypeWiseLeaderBoard(int type)
	{
		lb_type = type;
		SetWicketWiseLeaderboard(selectedWicket);
	}

	/// <summary>
	/// List panels are shown first even for the career type, where SetPersonalStats later hides
	/// them again once the stats arrive.
	/// </summary>
	public void SetWicketWiseLeaderboard(int num)
	{
		S_ShowLeaderboardData();
		ShowLeaderboard();

		selectedWicket = num;
		if (num == 1)
		{
			SwapImage(buttonsParent.GetChild(5).GetComponentsInChildren<Image>(), 1);
			// Uses the cache when the all-time list has entries: e.g. lb_type 0 with a filled
			// 1-wicket cache draws the cached daily list with no request; career skips the check
			// and always asks the server.
			if (m_LeaderboardData_1.Count > 0 || lb_type == 2)
			{
				if (lb_type == 0)
				{
					SetLeaderboardData(m_LeaderboardData_Daily_1, 1);
				}
				else if (lb_type == 1)
				{
					SetLeaderboardData(m_LeaderboardData_1, 1);
				}
				else if (lb_type == 2)
				{ 
					s_GetStatistics();
				}
			}
			else
			{
				// An empty all-time cache sends a fetch, which draws the list itself when the
				// reply comes back.
				m_GetLeaderBoard(num);
			}
		}
		else if (num == 3)
		{
			SwapImage(buttonsParent.GetChild(6).GetComponentsInChildren<Image>(), 3);
			if (m_LeaderboardData_3.Count > 0 || lb_type == 2)
			{
				if (lb_type == 0)
				{
					SetLeaderboardData(m_LeaderboardData_Daily_3, 3);
				}
				else if (lb_type == 1)
				{
					SetLeaderboardData(m_LeaderboardData_3, 3);
				}
                else if (lb_type == 2)
                {
                    s_GetStatistics();
                }
			}
			else
			{
				m_GetLeaderBoard(num);
			}
		}
		else if (num == 5)
		{
			SwapImage(buttonsParent.GetChild(7).GetComponentsInChildren<Image>(), 5);
			if (m_LeaderboardData_5.Count > 0 || lb_type == 2)
			{
				if (lb_type == 0)
				{
					SetLeaderboardData(m_LeaderboardData_Daily_5, 5);
				}
				else if (lb_type == 1)
				{
					SetLeaderboardData(m_LeaderboardData_5, 5);
				}
                else if (lb_type == 2)
                {
                    s_GetStatistics();
                }
			}
			else
			{
				m_GetLeaderBoard(num);
			}
		}
		else if (num == 10)
		{
			SwapImage(buttonsParent.GetChild(8).GetComponentsInChildren<Image>(), 10);
			if (m_LeaderboardData_10.Count > 0 || lb_type == 2)
			{
				if (lb_type == 0)
				{
					SetLeaderboardData(m_LeaderboardData_Daily_10, 10);
				}
				else if (lb_type == 1)
				{
					SetLeaderboardData(m_LeaderboardData_10, 10);
				}
                else if (lb_type == 2)
                {
                    s_GetStatistics();
                }
			}
			else
			{
				m_GetLeaderBoard(num);
			}
		}
	}

	/// <summary>
	/// Draws the given list into the row pool, then fills the separate "You" row from the own-rank
	/// record matching level and lb_type.
	/// </summary>
	public void SetLeaderboardData(List<SetLeaderboradData> m_LeaderboardData, int level)
	{
		SetGridSize();

		for (int i = 0; i < m_LeaderboardData.Count; i++)
		{
			// Ranks shown are list positions plus one, so the server's order is taken as the
			// ranking.
			LeaderboardStripArray[i].transform.GetChild(1).gameObject.GetComponent<Text>().text = "" + (i + 1);
			var name = m_LeaderboardData[i].s_name;
			name = FirstCharToUpper(name);

            // A 15-character name with the default limit of 12 keeps its first 12 characters and
            // gains "...".
            if (name.Length > maxNameLength) {
				name = name.Remove (maxNameLength, name.Length - maxNameLength);
				name += "...";	
			}

			LeaderboardStripArray[i].transform.GetChild(2).gameObject.GetComponent<Text>().text = "" + name;
			LeaderboardStripArray[i].transform.GetChild(3).GetChild(0).gameObject.GetComponent<Text>().text = "" + m_LeaderboardData[i].s_score;
			LeaderboardStripArray[i].transform.GetChild(4).GetChild(0).gameObject.GetComponent<Text>().text = "" + m_LeaderboardData[i].s_balls;
		}

		var myRank = "";
		var myScore = "";
		var myBalls = "";
		if (level == 1)
		{
			// lb_type 1 reads the all-time record; any other value, career included, reads the
			// daily one.
			if (lb_type == 1)
			{
				myRank = rank_1_wicket.m_myRank;
				myScore = rank_1_wicket.m_myScore;
				myBalls = rank_1_wicket.m_myBalls;
			}
			else
			{
				myRank = rankDaily_1_wicket.m_myRank;
				myScore = rankDaily_1_wicket.m_myScore;
				myBalls = rankDaily_1_wicket.m_myBalls;
			}

			// BEST_SCORE_n is only ever raised; if myScore is not a number, float.Parse throws
			// here and the "You" row is left unfilled.
			var toatl_score = PlayerPrefs.GetFloat("BEST_SCORE_1");
			if (float.Parse(myScore) > toatl_score)
			{
				PlayerPrefs.SetFloat("BEST_SCORE_1", float.Parse(myScore));
			}
		}
		else if (level == 3)
		{
			if (lb_type == 1)
			{
				myRank = rank_3_wicket.m_myRank;
				myScore = rank_3_wicket.m_myScore;
				myBalls = rank_3_wicket.m_myBalls;
			}
			else
			{
				myRank = rankDaily_3_wicket.m_myRank;
				myScore = rankDaily_3_wicket.m_myScore;
				myBalls = rankDaily_3_wicket.m_myBalls;
			}

			var toatl_score = PlayerPrefs.GetFloat("BEST_SCORE_3");
			if (float.Parse(myScore) > toatl_score)
			{
				PlayerPrefs.SetFloat("BEST_SCORE_3", float.Parse(myScore));
			}
		}
		else if (level == 5)
		{
			if (lb_type == 1)
			{
				myRank = rank_5_wicket.m_myRank;
				myScore = rank_5_wicket.m_myScore;
				myBalls = rank_5_wicket.m_myBalls;
			}
			else
			{
				myRank = rankDaily_5_wicket.m_myRank;
				myScore = rankDaily_5_wicket.m_myScore;
				myBalls = rankDaily_5_wicket.m_myBalls;
			}

			var toatl_score = PlayerPrefs.GetFloat("BEST_SCORE_5");
			if (float.Parse(myScore) > toatl_score)
			{
				PlayerPrefs.SetFloat("BEST_SCORE_5", float.Parse(myScore));
			}
		}
		else if (level == 10)
		{
			if (lb_type == 1)
			{
				myRank = rank_10_wicket.m_myRank;
				myScore = rank_10_wicket.m_myScore;
				myBalls = rank_10_wicket.m_myBalls;
			}
			else
			{
				myRank = rankDaily_10_wicket.m_myRank;
				myScore = rankDaily_10_wicket.m_myScore;
				myBalls = rankDaily_10_wicket.m_myBalls;
			}

			var toatl_score = PlayerPrefs.GetFloat("BEST_SCORE_10");
			if (float.Parse(myScore) > toatl_score)
			{
				PlayerPrefs.SetFloat("BEST_SCORE_10", float.Parse(myScore));
			}
		}

		youRank.transform.GetChild(0).gameObject.GetComponent<Text>().text = myRank; //rank
		youRank.transform.GetChild(1).gameObject.GetComponent<Text>().text = "You";//name

		// The "0" start value is always replaced by myScore before use.
		var your_score = "0";
        your_score = myScore.ToString();
        youRank.transform.GetChild(2).GetChild(0).gameObject.GetComponent<Text>().text = your_score;//score

		youRank.transform.GetChild(3).GetChild(0).gameObject.GetComponent<Text>().text = myBalls;//balls

		// Anchored position 0,0 brings the panel on screen; HideLeaderboard moves it off to x
		// 2000.
		if (SceneManager.GetActiveScene().name == "IntroScene" || SceneManager.GetActiveScene().name == "GameOverScene")
		{
			GameManager._obj.b_isLeaderboardOn = true;
			m_leaderboard.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
		}
	}

	/// <summary>
	/// ToTitleCase capitalises every word with the current culture, e.g. "big hitter" becomes "Big
	/// Hitter", and leaves words already in all capitals unchanged.
	/// </summary>
	private string FirstCharToUpper(string input)
	{
		var name = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(input);
		return name;
	}

	public void m_RegisterGamer()
	{
		StartCoroutine(RegisterUser());
	}

	/// <summary>
	/// Registers this device under the saved player name; on a network error or a false result
	/// nothing is stored, so P_REGISTEREDUSER stays unset and the next Start tries again.
	/// </summary>
	IEnumerator RegisterUser()
	{
		// Hides the name entry object if it is active, since Find cannot see it otherwise.
		GameObject m_login = GameObject.Find("EnterName");
		if (m_login) 
		{
			m_login.SetActive(false);
		}

		m_uID = SystemInfo.deviceUniqueIdentifier;
		m_userName = PlayerPrefs.GetString("m_pname");

		JSONObject jsonString = new JSONObject();
		jsonString.AddField("uid", m_uID);
		jsonString.AddField("pName", m_userName);

		// WWW with a body sends a POST; the body is the JSON text in UTF-8.
		byte[] pData = System.Text.Encoding.UTF8.GetBytes(jsonString.ToString().ToCharArray());

		WWW request = new WWW(link_register_user, pData);
		yield return request;

		if (request.error != null)
		{
		}
		else
		{
			var assetsJSON = JSON.Parse(request.text);
			
			if (assetsJSON["result"].AsBool)
			{
				// The key and dId saved here are what every later hash and request depends on, so
				// the submissions below run only after they are stored.
				PlayerPrefs.SetInt("P_REGISTEREDUSER", 1);

				var m_key = assetsJSON["data"]["key"].Value;
				var m_did = assetsJSON["data"]["dId"].Value;
				var m_name = assetsJSON["data"]["name"].Value;

				PlayerPrefs.SetString("m_key", m_key);
				PlayerPrefs.SetString("m_did", m_did);

				if (GameManager._obj.SelectedMode == "CWC" || GameManager._obj.SelectedMode == "IPL")
				{
					m_SubmitScore();
				}
				SubmitCurrentStats();
			}
		}
	}
		
	/// <summary>
	/// m_leaderboard is looked up by name, so the panel must be active when this runs; the type is
	/// reset to daily and the all-time and daily submissions run concurrently.
	/// </summary>
	public void m_SubmitScore()
	{
		m_leaderboard = GameObject.Find("Leaderboard");
		selectedWicket = GameManager._obj.WICKETS_SELECTED;
		lb_type = 0;
		StartCoroutine(SubmitScore());
		StartCoroutine(SubmitScoreDaily(GameManager._obj.WICKETS_SELECTED.ToString(), GameManager._obj.GAME_SCORE_NEW, GameManager._obj.BALLS_FACED.ToString()));	
	}

	/// <summary>
	/// Posts one daily score for the given level as a string; the hash covers only the score and
	/// the stored key, and a successful reply sets DAILY_SUBMIT so Start stops sending the zero
	/// entries.
	/// </summary>
	IEnumerator SubmitScoreDaily(string level, int score, string balls)
	{
		// The int score converts implicitly to the float parameter of GetHashKey.
		string m_hash_key = GetHashKey(score, PlayerPrefs.GetString("m_key"));	

		var m_did = PlayerPrefs.GetString("m_did");
		var m_name = PlayerPrefs.GetString("m_pname");
		var m_score = "" + score;
		var m_balls = "" + balls;

		JSONObject jsonString = new JSONObject();
		jsonString.AddField("dId", m_did);
		jsonString.AddField("pName", m_name);
		jsonString.AddField("score", m_score);
		jsonString.AddField("ball", m_balls);
		jsonString.AddField("hash", m_hash_key);
		jsonString.AddField("daily", "1");
		jsonString.AddField("level", level);

		byte[] pData = System.Text.Encoding.UTF8.GetBytes(jsonString.ToString().ToCharArray());

		WWW request = new WWW(link_update_score, pData);

		yield return request;

		if (request.error != null) 
		{

		}
		else
		{
			PlayerPrefs.SetInt("DAILY_SUBMIT", 1);
		}
	}

	/// <summary>
	/// Same body as the daily post minus the daily flag, with the level sent as a number; the reply
	/// is not read.
	/// </summary>
	IEnumerator SubmitScore()
	{
		string m_hash_key = GetHashKey(GameManager._obj.GAME_SCORE_NEW, PlayerPrefs.GetString("m_key"));	

		var m_did = PlayerPrefs.GetString("m_did");
		var m_name = PlayerPrefs.GetString("m_pname");
		var m_score = "" + GameManager._obj.GAME_SCORE_NEW;
		var m_balls = "" + GameManager._obj.BALLS_FACED ;

		JSONObject jsonString = new JSONObject();
		jsonString.AddField("dId", m_did);
		jsonString.AddField("pName", m_name);
		jsonString.AddField("score", m_score);
		jsonString.AddField("ball", m_balls);
		jsonString.AddField("hash", m_hash_key);
		jsonString.AddField("level", GameManager._obj.WICKETS_SELECTED);

		byte[] pData = System.Text.Encoding.UTF8.GetBytes(jsonString.ToString().ToCharArray());

		WWW request = new WWW(link_update_score, pData);

		yield return request;

		if (request.error != null) 
		{

		}
		else
		{
		}
	}

	public void m_GetLeaderBoard(int level)
	{
		StartCoroutine(GetLeaderBoard(level));
	}

	/// <summary>
	/// Shows a preloader, posts the device id and level, then on success rebuilds the all-time and
	/// daily lists and both own-rank records for that level and draws the one lb_type selects.
	/// </summary>
	IEnumerator GetLeaderBoard(int Level)
	{
		GameManager._obj.ShowPreloader ("Global Leaderboard", "Fetching Leaderboard Data");

		// The all-time list is emptied before the request, so while it is in flight a later
		// SetWicketWiseLeaderboard sees it as empty and fetches again.
		if (Level == 1)
		{
			m_LeaderboardData_1 = new List<SetLeaderboradData>();
		}
		else if (Level == 3)
		{
			m_LeaderboardData_3 = new List<SetLeaderboradData>();
		}
		else if (Level == 5)
		{
			m_LeaderboardData_5 = new List<SetLeaderboradData>();
		}
		else if (Level == 10)
		{
			m_LeaderboardData_10 = new List<SetLeaderboradData>();
		}

		var m_dId = PlayerPrefs.GetString("m_did");

		JSONObject jsonString = new JSONObject(JSONObject.Type.OBJECT);
		jsonString.AddField("dId", m_dId);
		jsonString.AddField("level", Level);

		var myJsonString = jsonString.ToString();

		// ASCII encoding turns any non-ASCII character in the body into '?'.
		byte[] pData = System.Text.Encoding.ASCII.GetBytes(myJsonString.ToCharArray());

		WWW request = new WWW(link_get_leaderboard, pData);

		yield return request;

		// The preloader is hidden whether the request failed or not.
		GameManager._obj.HidePreloader ();

		if (request.error != null) 
		{

		}
		else
		{
			// Both lists are recreated, so they hold only entries from this reply; a level outside
			// 1, 3, 5, 10 fills nothing.
			if (Level == 1)
			{
				m_LeaderboardData_1 = new List<SetLeaderboradData>();
				m_LeaderboardData_Daily_1 = new List<SetLeaderboradData>();
			}
			else if (Level == 3)
			{
				m_LeaderboardData_3 = new List<SetLeaderboradData>();
				m_LeaderboardData_Daily_3 = new List<SetLeaderboradData>();
			}
			else if (Level == 5)
			{
				m_LeaderboardData_5 = new List<SetLeaderboradData>();
				m_LeaderboardData_Daily_5 = new List<SetLeaderboradData>();
			}
			else if (Level == 10)
			{
				m_LeaderboardData_10 = new List<SetLeaderboradData>();
				m_LeaderboardData_Daily_10 = new List<SetLeaderboradData>();
			}

			var assetsJSON = JSON.Parse(request.text);
			
			if (assetsJSON["result"].AsBool)
			{
				var leaderBoardCount = assetsJSON["data"]["leaderboard"].Count;
				TOTAL_PLAYERS = leaderBoardCount;
				for(int i = 0; i < leaderBoardCount; i++)
				{
					var LB_name = assetsJSON["data"]["leaderboard"][i]["name"].Value;
					var LB_highscore = assetsJSON["data"]["leaderboard"][i]["highscore"].Value;
					var LB_balls = assetsJSON["data"]["leaderboard"][i]["balls"].Value;

					if (Level == 1)
					{
						m_LeaderboardData_1.Add(new SetLeaderboradData
							{
								s_name = LB_name,
								s_score = LB_highscore,
								s_balls = LB_balls
							}
						);
					}
					else if (Level == 3)
					{
						m_LeaderboardData_3.Add(new SetLeaderboradData
							{
								s_name = LB_name,
								s_score = LB_highscore,
								s_balls = LB_balls
							}
						);
					}
					else if (Level == 5)
					{
						m_LeaderboardData_5.Add(new SetLeaderboradData
							{
								s_name = LB_name,
								s_score = LB_highscore,
								s_balls = LB_balls
							}
						);
					}
					else if (Level == 10)
					{
						m_LeaderboardData_10.Add(new SetLeaderboradData
							{
								s_name = LB_name,
								s_score = LB_highscore,
								s_balls = LB_balls
							}
						);
					}
				}

				var leaderBoardCount_daily = assetsJSON["data"]["leaderboardDaily"].Count;
				TOTAL_PLAYERS = leaderBoardCount;
				for(int i = 0; i < leaderBoardCount_daily; i++)
				{
					var LB_name = assetsJSON["data"]["leaderboardDaily"][i]["name"].Value;
					var LB_highscore = assetsJSON["data"]["leaderboardDaily"][i]["highscore"].Value;
					var LB_balls = assetsJSON["data"]["leaderboardDaily"][i]["balls"].Value;

					if (Level == 1)
					{
						m_LeaderboardData_Daily_1.Add(new SetLeaderboradData
							{
								s_name = LB_name,
								s_score = LB_highscore,
								s_balls = LB_balls
							}
						);
					}
					else if (Level == 3)
					{
						m_LeaderboardData_Daily_3.Add(new SetLeaderboradData
							{
								s_name = LB_name,
								s_score = LB_highscore,
								s_balls = LB_balls
							}
						);
					}
					else if (Level == 5)
					{
						m_LeaderboardData_Daily_5.Add(new SetLeaderboradData
							{
								s_name = LB_name,
								s_score = LB_highscore,
								s_balls = LB_balls
							}
						);
					}
					else if (Level == 10)
					{
						m_LeaderboardData_Daily_10.Add(new SetLeaderboradData
							{
								s_name = LB_name,
								s_score = LB_highscore,
								s_balls = LB_balls
							}
						);
					}
				}

				if (Level == 1)
				{
					// Only the first entry of position and positionDaily is read as the player's
					// own row.
					rank_1_wicket.m_myRank = assetsJSON["data"]["position"][0]["rank"].Value;
					rank_1_wicket.m_myName = assetsJSON["data"]["position"][0]["name"].Value;
					rank_1_wicket.m_myScore = assetsJSON["data"]["position"][0]["highscore"].Value;
					rank_1_wicket.m_myBalls = assetsJSON["data"]["position"][0]["balls"].Value;
				
					rankDaily_1_wicket.m_myRank = assetsJSON["data"]["positionDaily"][0]["rank"].Value;
					rankDaily_1_wicket.m_myName = assetsJSON["data"]["positionDaily"][0]["name"].Value;
					rankDaily_1_wicket.m_myScore = assetsJSON["data"]["positionDaily"][0]["highscore"].Value;
					rankDaily_1_wicket.m_myBalls = assetsJSON["data"]["positionDaily"][0]["balls"].Value;

					// wickets_n only ever rises; int.Parse throws if the all-time score is not a
					// whole number, which stops the coroutine before the list is drawn.
					if (int.Parse(rank_1_wicket.m_myScore) > PlayerPrefs.GetInt("wickets_1"))
					{
						PlayerPrefs.SetInt("wickets_1", int.Parse(rank_1_wicket.m_myScore));
					}
				}
				else if (Level == 3)
				{
					rank_3_wicket.m_myRank = assetsJSON["data"]["position"][0]["rank"].Value;
					rank_3_wicket.m_myName = assetsJSON["data"]["position"][0]["name"].Value;
					rank_3_wicket.m_myScore = assetsJSON["data"]["position"][0]["highscore"].Value;
					rank_3_wicket.m_myBalls = assetsJSON["data"]["position"][0]["balls"].Value;
				
					rankDaily_3_wicket.m_myRank = assetsJSON["data"]["positionDaily"][0]["rank"].Value;
					rankDaily_3_wicket.m_myName = assetsJSON["data"]["positionDaily"][0]["name"].Value;
					rankDaily_3_wicket.m_myScore = assetsJSON["data"]["positionDaily"][0]["highscore"].Value;
					rankDaily_3_wicket.m_myBalls = assetsJSON["data"]["positionDaily"][0]["balls"].Value;

					if (int.Parse(rank_3_wicket.m_myScore) > PlayerPrefs.GetInt("wickets_3"))
					{
						PlayerPrefs.SetInt("wickets_3", int.Parse(rank_3_wicket.m_myScore));
					}
				}
				else if (Level == 5)
				{
					rank_5_wicket.m_myRank = assetsJSON["data"]["position"][0]["rank"].Value;
					rank_5_wicket.m_myName = assetsJSON["data"]["position"][0]["name"].Value;
					rank_5_wicket.m_myScore = assetsJSON["data"]["position"][0]["highscore"].Value;
					rank_5_wicket.m_myBalls = assetsJSON["data"]["position"][0]["balls"].Value;
				
					rankDaily_5_wicket.m_myRank = assetsJSON["data"]["positionDaily"][0]["rank"].Value;
					rankDaily_5_wicket.m_myName = assetsJSON["data"]["positionDaily"][0]["name"].Value;
					rankDaily_5_wicket.m_myScore = assetsJSON["data"]["positionDaily"][0]["highscore"].Value;
					rankDaily_5_wicket.m_myBalls = assetsJSON["data"]["positionDaily"][0]["balls"].Value;

					if (int.Parse(rank_5_wicket.m_myScore) > PlayerPrefs.GetInt("wickets_5"))
					{
						PlayerPrefs.SetInt("wickets_5", int.Parse(rank_5_wicket.m_myScore));
					}
				}
				else if (Level == 10)
				{
					rank_10_wicket.m_myRank = assetsJSON["data"]["position"][0]["rank"].Value;
					rank_10_wicket.m_myName = assetsJSON["data"]["position"][0]["name"].Value;
					rank_10_wicket.m_myScore = assetsJSON["data"]["position"][0]["highscore"].Value;
					rank_10_wicket.m_myBalls = assetsJSON["data"]["position"][0]["balls"].Value;
				
					rankDaily_10_wicket.m_myRank = assetsJSON["data"]["positionDaily"][0]["rank"].Value;
					rankDaily_10_wicket.m_myName = assetsJSON["data"]["positionDaily"][0]["name"].Value;
					rankDaily_10_wicket.m_myScore = assetsJSON["data"]["positionDaily"][0]["highscore"].Value;
					rankDaily_10_wicket.m_myBalls = assetsJSON["data"]["positionDaily"][0]["balls"].Value;

					if (int.Parse(rank_10_wicket.m_myScore) > PlayerPrefs.GetInt("wickets_10"))
					{
						PlayerPrefs.SetInt("wickets_10", int.Parse(rank_10_wicket.m_myScore));
					}
				}

				// Without a panel reference the lists and ranks stay cached but nothing is drawn.
				if (m_leaderboard)
				{
					if (SceneManager.GetActiveScene().name == "GameOverScene")
					{
						// In GameOverScene the panel is not moved here, but SetLeaderboardData
						// brings it on screen for that scene anyway; only the on flag depends on
						// the banner setting.
						if(ThirdParties.i.isBannerActiveOutgame == 1)
						{
							isLeaderboardFetched = true;
							GameManager._obj.b_isLeaderboardOn = true;
						}
						else
						{
							isLeaderboardFetched = true;
						}
					}
					else if (SceneManager.GetActiveScene().name == "IntroScene")
					{
						GameManager._obj.b_isLeaderboardOn = true;
						m_leaderboard.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
					}

					if (_obj != null)
					{
						if (Level == 1)
						{
							// The list is picked from lb_type as it is when the reply arrives,
							// which may differ from when the fetch began.
							if (lb_type == 1)
							{
								SetLeaderboardData(m_LeaderboardData_1, Level);
							}
							else
							{
								SetLeaderboardData(m_LeaderboardData_Daily_1, Level);
							}
						}
						else if (Level == 3)
						{
							if (lb_type == 1)
							{
								SetLeaderboardData(m_LeaderboardData_3, Level);
							}
							else
							{
								SetLeaderboardData(m_LeaderboardData_Daily_3, Level);
							}
						}
						else if (Level == 5)
						{
							if (lb_type == 1)
							{
								SetLeaderboardData(m_LeaderboardData_5, Level);
							}
							else
							{
								SetLeaderboardData(m_LeaderboardData_Daily_5, Level);
							}
						}
						else if (Level == 10)
						{
							if (lb_type == 1)
							{
								SetLeaderboardData(m_LeaderboardData_10, Level);
							}
							else
							{
								SetLeaderboardData(m_LeaderboardData_Daily_10, Level);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Moves the panel off screen to x 2000 and activates every section, stats block included, so
	/// whichever view opens next starts from the same state.
	/// </summary>
	public void HideLeaderboard()
	{
		GameManager._obj.b_isLeaderboardOn = false;
		m_leaderboard.GetComponent<RectTransform>().anchoredPosition = new Vector2(2000, 0);
		if(ThirdParties.i.isBannerActiveOutgame == 1)
		{
		}
		S_ActiveAll();
	}

	/// <summary>
	/// Only sets the flag and shows the list sections; the panel's position is left alone.
	/// </summary>
	public void ShowLeaderboard()
	{
		GameManager._obj.b_isLeaderboardOn = true;

		if (ThirdParties.i.isBannerActiveOutgame == 1)
		{
		}
		S_ShowLeaderboardData();
	}


	/// <summary>
	/// Passes the fourteen fields of GameManager._currentStats in the same order as the SubmitStats
	/// parameters, so the two lists must stay aligned.
	/// </summary>
	public void SubmitCurrentStats()
	{
		StartCoroutine(SubmitStats(GameManager._obj._currentStats.s_totalmatches,
		                           GameManager._obj._currentStats.s_totalRuns,
		                           GameManager._obj._currentStats.s_ballFaced,
		                           GameManager._obj._currentStats.s_totaloutcounter,
		                           GameManager._obj._currentStats.s_highestindividualruns,
		                           GameManager._obj._currentStats.s_totalhundreds,
		                           GameManager._obj._currentStats.s_ballsforhundred,
		                           GameManager._obj._currentStats.s_totalfifties,
		                           GameManager._obj._currentStats.s_ballsforfifty,
		                           GameManager._obj._currentStats.s_totalthirties,
		                           GameManager._obj._currentStats.s_totalsixes,
		                           GameManager._obj._currentStats.s_totalfours,
		                           GameManager._obj._currentStats.s_catchout,
		                           GameManager._obj._currentStats.s_bowledout)
		);
	}

	/// <summary>
	/// Posts the career totals; the hash is computed over the runs value passed as score, and the
	/// reply is not read.
	/// </summary>
	IEnumerator SubmitStats(int totalmatches,
	                        int score,
	                        int ballfaced,
	                        int totaloutcounter,
	                        int highestindividualruns,
	                        int totalhundreds,
	                        int ballsforhundred,
	                        int totalfifties,
	                        int ballsforfifty,
	                        int totalthirties,
	                        int totalsixes,
	                        int totalfours,
	                        int catchout,
	                        int bowledout)
	{
		string s_hash_key = GetHashKey(score, PlayerPrefs.GetString("m_key"));

		var s_did = PlayerPrefs.GetString("m_did");
		var s_name = PlayerPrefs.GetString("m_pname");
		var s_score = "" + score;
		var s_ballfaced = "" + ballfaced;
		
		JSONObject jsonString = new JSONObject();
		jsonString.AddField("dId", s_did);
		jsonString.AddField("pName", s_name);
		jsonString.AddField("totalMatch", totalmatches);
		jsonString.AddField("score", s_score);
		jsonString.AddField("ballsFaced", s_ballfaced);
		jsonString.AddField("totalOutCounter", totaloutcounter);
		jsonString.AddField("highestIndividualRuns", highestindividualruns);
		jsonString.AddField("totalHundreds", totalhundreds);
		jsonString.AddField("ballsForHundred", ballsforhundred);
		jsonString.AddField("totalFifties", totalfifties);
		jsonString.AddField("ballsForFifty", ballsforfifty);
		jsonString.AddField("totalThirties", totalthirties);
		jsonString.AddField("totalSixes", totalsixes);
		jsonString.AddField("totalFours", totalfours);
		jsonString.AddField("catchOut", catchout);
		jsonString.AddField("bowledOut", bowledout);
		jsonString.AddField("hash", s_hash_key);

		byte[] pData = System.Text.Encoding.UTF8.GetBytes(jsonString.ToString().ToCharArray());

		WWW request = new WWW(link_update_personal_stats, pData);

		yield return request;

		if (request.error != null) 
		{

		}
		else
		{
		}
	}

	public void s_GetStatistics()
	{
		StartCoroutine(GetStatistics());
	}

	/// <summary>
	/// Fetches career stats for the stored device id; a true result reads the first statistics
	/// entry, and the New_User_Stats error fills zeros with rank "Debut", both then displaying
	/// them.
	/// </summary>
	IEnumerator GetStatistics()
	{
		GameManager._obj.ShowPreloader ("Career Statistics", "Fetching Career Stats Data");

		var m_dId = PlayerPrefs.GetString("m_did");
		JSONObject jsonString = new JSONObject(JSONObject.Type.OBJECT);
		jsonString.AddField("dId", m_dId);

		var myJsonString = jsonString.ToString();

		byte[] pData = System.Text.Encoding.ASCII.GetBytes(myJsonString.ToCharArray());

		WWW request = new WWW(get_personal_stats, pData);
		
		yield return request;

		GameManager._obj.HidePreloader ();
		
		if (request.error != null) 
		{
			
		}
		else
		{
			// The stats object is replaced on any successful HTTP reply, so a false result with
			// another error leaves it empty and nothing is shown.
			GameManager._obj._personalStats = new GameManager.PersonalStats();

			var assetsJSON = JSON.Parse(request.text);

			if (assetsJSON["result"].AsBool)
			{
				GameManager._obj._personalStats.s_totalmatches = assetsJSON["data"]["statistics"][0]["totalmatches"].Value;
				GameManager._obj._personalStats.s_totalRuns = assetsJSON["data"]["statistics"][0]["totalruns"].Value;
				GameManager._obj._personalStats.s_ballFaced = assetsJSON["data"]["statistics"][0]["ballsfaced"].Value;
				GameManager._obj._personalStats.s_totaloutcounter = assetsJSON["data"]["statistics"][0]["totaloutcounter"].Value;
				GameManager._obj._personalStats.s_highestindividualruns = assetsJSON["data"]["statistics"][0]["highestindividualruns"].Value;
				GameManager._obj._personalStats.s_strikerate = assetsJSON["data"]["statistics"][0]["strikerate"].Value;
				GameManager._obj._personalStats.s_average = assetsJSON["data"]["statistics"][0]["average"].Value;
				GameManager._obj._personalStats.s_totalhundreds = assetsJSON["data"]["statistics"][0]["totalhundreds"].Value;
				GameManager._obj._personalStats.s_totalfifties = assetsJSON["data"]["statistics"][0]["totalfifties"].Value;
				GameManager._obj._personalStats.s_totalthirties = assetsJSON["data"]["statistics"][0]["totalthirties"].Value;
				GameManager._obj._personalStats.s_totalsixes = assetsJSON["data"]["statistics"][0]["totalsixes"].Value;
				GameManager._obj._personalStats.s_totalfours = assetsJSON["data"]["statistics"][0]["totalfours"].Value;
				GameManager._obj._personalStats.s_catchout = assetsJSON["data"]["statistics"][0]["catchout"].Value;
				GameManager._obj._personalStats.s_bowledout = assetsJSON["data"]["statistics"][0]["bowledout"].Value;

				GameManager._obj._personalStats.s_rank = assetsJSON["data"]["statistics"][0]["rank"].Value;

				SetPersonalStats();
			}
            else if (!assetsJSON["result"].AsBool && assetsJSON["error"].Value == "New_User_Stats")
            {
                GameManager._obj._personalStats.s_totalmatches = "0";
                GameManager._obj._personalStats.s_totalRuns = "0";
                GameManager._obj._personalStats.s_ballFaced = "0";
                GameManager._obj._personalStats.s_totaloutcounter = "0";
                GameManager._obj._personalStats.s_highestindividualruns = "0";
                GameManager._obj._personalStats.s_strikerate = "0";
                GameManager._obj._personalStats.s_average = "0";
                GameManager._obj._personalStats.s_totalhundreds = "0";
                GameManager._obj._personalStats.s_totalfifties = "0";
                GameManager._obj._personalStats.s_totalthirties = "0";
                GameManager._obj._personalStats.s_totalsixes = "0";
                GameManager._obj._personalStats.s_totalfours = "0";
                GameManager._obj._personalStats.s_catchout = "0";
                GameManager._obj._personalStats.s_bowledout = "0";
                GameManager._obj._personalStats.s_rank = "Debut";
				SetPersonalStats();
            }
		}
	}

	/// <summary>
	/// Order matters: list sections are hidden and the career button layout applied before the
	/// stats are written and the panel brought on screen.
	/// </summary>
	public void SetPersonalStats()
	{
		S_HideLeaderboardData ();
		SwapImagesForCareer ();

		DisplayPersonalStats ();		
	}

	/// <summary>
	/// Uses GameManager's name limit and a two-dot suffix, unlike the list rows.
	/// </summary>
	void DisplayPersonalStats(){

		string name;
        name = FirstCharToUpper(PlayerPrefs.GetString("m_pname"));

        if (name.Length > GameManager._obj.maxNameLength)
        {
            name = name.Remove(GameManager._obj.maxNameLength, name.Length - GameManager._obj.maxNameLength);
            name += "..";
        }
        _StatsRecord.transform.GetChild(1).transform.GetChild(2).GetComponent<Text>().text = "Name : " + name;
		_StatsRecord.transform.GetChild(1).transform.GetChild(3).GetComponent<Text>().text = "Global Rank : " + GameManager._obj._personalStats.s_rank;
		
        _StatsRecord.transform.GetChild(2).GetChild(1).GetChild(1).GetChild(0).GetComponent<Text>().text = GameManager._obj._personalStats.s_totalmatches;
        _StatsRecord.transform.GetChild(2).GetChild(2).GetChild(1).GetChild(0).GetComponent<Text>().text = GameManager._obj._personalStats.s_totalRuns;
        _StatsRecord.transform.GetChild(2).GetChild(3).GetChild(1).GetChild(0).GetComponent<Text>().text = GameManager._obj._personalStats.s_ballFaced;
        _StatsRecord.transform.GetChild(2).GetChild(4).GetChild(1).GetChild(0).GetComponent<Text>().text = GameManager._obj._personalStats.s_totaloutcounter;
        _StatsRecord.transform.GetChild(2).GetChild(5).GetChild(1).GetChild(0).GetComponent<Text>().text = GameManager._obj._personalStats.s_highestindividualruns;

        // Parsed with the invariant culture, so the server value must use '.' as decimal point;
        // rounding to two places gives 87.456 as 87.46, midpoints round to even (1.125 gives
        // 1.12), and ToString prints in the current culture.
        _StatsRecord.transform.GetChild(2).GetChild(6).GetChild(1).GetChild(0).GetComponent<Text>().text = Math.Round(decimal.Parse(GameManager._obj._personalStats.s_strikerate, System.Globalization.CultureInfo.InvariantCulture), 2).ToString();
        _StatsRecord.transform.GetChild(2).GetChild(7).GetChild(1).GetChild(0).GetComponent<Text>().text = Math.Round(decimal.Parse(GameManager._obj._personalStats.s_average, System.Globalization.CultureInfo.InvariantCulture), 2).ToString();

        _StatsRecord.transform.GetChild(3).GetChild(1).GetChild(1).GetChild(0).GetComponent<Text>().text = GameManager._obj._personalStats.s_totalhundreds;
        _StatsRecord.transform.GetChild(3).GetChild(2).GetChild(1).GetChild(0).GetComponent<Text>().text = GameManager._obj._personalStats.s_totalfifties;
        _StatsRecord.transform.GetChild(3).GetChild(3).GetChild(1).GetChild(0).GetComponent<Text>().text = GameManager._obj._personalStats.s_totalthirties;
        _StatsRecord.transform.GetChild(3).GetChild(4).GetChild(1).GetChild(0).GetComponent<Text>().text = GameManager._obj._personalStats.s_totalsixes;
        _StatsRecord.transform.GetChild(3).GetChild(5).GetChild(1).GetChild(0).GetComponent<Text>().text = GameManager._obj._personalStats.s_totalfours;
        _StatsRecord.transform.GetChild(3).GetChild(6).GetChild(1).GetChild(0).GetComponent<Text>().text = GameManager._obj._personalStats.s_catchout;
        _StatsRecord.transform.GetChild(3).GetChild(7).GetChild(1).GetChild(0).GetComponent<Text>().text = GameManager._obj._personalStats.s_bowledout;



        // Brings the panel on screen at 0,0, the same position SetLeaderboardData uses.
        m_leaderboard.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);

        ButtonHandler._obj.ShowPictureScreenChild (PlayerPrefs.GetString ("PictureSelectedFrom"));
        S_HideLeaderboardData();

        GameManager._obj.b_isLeaderboardOn = true;
    }

	/// <summary>
	/// Career layout: every list section off and the stats block on; S_ShowLeaderboardData is its
	/// exact reverse.
	/// </summary>
	public void S_HideLeaderboardData()
	{
		_scrollView.SetActive (false);
		_heading.SetActive (false);
		_yourScore.SetActive (false);
		_1Wicket.SetActive (false);
		_3Wicket.SetActive (false);
		_5Wicket.SetActive (false);
		_10Wicket.SetActive (false);

		_StatsRecord.SetActive (true);
	}

	public void S_ShowLeaderboardData()
	{
		_scrollView.SetActive (true);
		_heading.SetActive (true);
		_yourScore.SetActive (true);
		_1Wicket.SetActive (true);
		_3Wicket.SetActive (true);
		_5Wicket.SetActive (true);
		_10Wicket.SetActive (true);

		_StatsRecord.SetActive (false);
	}

	/// <summary>
	/// Turns on both the list sections and the stats block at once; only HideLeaderboard uses this.
	/// </summary>
	public void S_ActiveAll()
	{
		_scrollView.SetActive (true);
		_heading.SetActive (true);
		_yourScore.SetActive (true);
		_1Wicket.SetActive (true);
		_3Wicket.SetActive (true);
		_5Wicket.SetActive (true);
		_10Wicket.SetActive (true);
		
		_StatsRecord.SetActive (true);
	}

	/// <summary>
	/// Builds the request hash from the score text followed by the key, as 40 lowercase hex
	/// characters.
	/// </summary>
	string GetHashKey(float score, string key)
	{
		// float.ToString uses the current culture; whole scores such as 45 print as "45", so score
		// 45 with key K hashes the text "45K".
		string toEncryptStr = score.ToString() + key;
		string hashKey = "";

		//Hashing using SHA1
		ASCIIEncoding enc = new ASCIIEncoding();
		SHA1Managed sha1 = new SHA1Managed();
		byte[] data = sha1.ComputeHash(enc.GetBytes(toEncryptStr));

		hashKey = BitConverter.ToString(data) // dashed hex, "FF-FF-FF-FF-AA"
			.Replace("-", string.Empty)       // normal hex, "FFFFFFFFAA"
				.ToLowerInvariant();    

		return hashKey;
	}
}
