using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Security.Cryptography;
using System.Text;
using System;
using System.Globalization;
using System.Collections.Generic;
using SimpleJSON;

public class ChallengeLeaderboardData : MonoBehaviour
{
    public static ChallengeLeaderboardData _obj;
    List<GameObject> LeaderboardStripArray;
    public GameObject m_strip, _parentLeaderboardData, youRank;
    public Transform buttonsParent;
    public string link_register_user,
                    link_update_score,
                    link_get_leaderboard,
                    link_update_personal_stats,
                    get_personal_stats;

    string m_uID;
    public string m_userName;
    public int TOTAL_PLAYERS;
    public RankData rank;
    public List<SetLeaderboradData> m_LeaderboardData;
    public GameObject m_leaderboard;

    public struct SetLeaderboradData
    {
        public string s_name;
        public string s_win;
        public string s_lose;
        public string s_tie;
    };
    public int maxNameLength = 12;

    public struct RankData
    {
        public string m_myRank;
        public string m_myName;
        public string m_myWin;
        public string m_myLose;
        public string m_myTie;
    };

    string filterStr = "QM";

    // Use this for initialization
    void Awake()
    {
        _obj = this;

        LeaderboardStripArray = new List<GameObject>();

    }

    void Start()
    {
        if(GameManager._obj.SelectedMode != "CHALLENGE")
        {
            return;
        }

        if (ThirdParties.i.IsInternetAvailable())
        {
            //Submit Score
			#if UNITY_2017_1_OR_NEWER
			if (SceneManager.GetActiveScene ().name == "GameOverScene") 
			#else
			if (Application.loadedLevelName == "GameOverScene") 
			#endif
            {
				if (PlayerPrefs.GetInt("P_REGISTEREDUSER") == 1)
                    m_SubmitScore();
                else
                   m_RegisterGamer();
            }
        }
    }

    #region SubmitScore
    public void m_SubmitScore()
    {
        StartCoroutine(SubmitScore());
    }

    IEnumerator SubmitScore()
    {
        string m_hash_key = GetHashKey(GameManager._obj.challengeStatus, PlayerPrefs.GetString("m_key")); //Key
        string m_did = PlayerPrefs.GetString("m_did");
        string m_name = PlayerPrefs.GetString("m_pname");
        string m_matchResult = GameManager._obj.challengeStatus;

        JSONObject jsonString = new JSONObject();
        jsonString.AddField("dId", m_did);
        jsonString.AddField("pName", m_name);
        jsonString.AddField("matchResult", m_matchResult);
        jsonString.AddField("hash", m_hash_key);

        byte[] pData = System.Text.Encoding.UTF8.GetBytes(jsonString.ToString());
        WWW request = new WWW(link_update_score, pData);
        yield return request;

        if (request.error != null)
        {
        }
        else
        {
            m_GetLeaderBoard();
        }
    }
    #endregion

    #region Get_LeaderBoard

    public void m_GetLeaderBoard()
    {
        StartCoroutine(GetLeaderBoard());
    }

    IEnumerator GetLeaderBoard()
    {
        GameManager._obj.ShowPreloader("Challenge Leaderboard", "Fetching Challenge Leaderboard Data");

        m_LeaderboardData = new List<SetLeaderboradData>();
        
        string m_dId = PlayerPrefs.GetString("m_did");
        JSONObject jsonString = new JSONObject(JSONObject.Type.OBJECT);
        jsonString.AddField("dId", m_dId);

        byte[] pData = System.Text.Encoding.ASCII.GetBytes(jsonString.ToString());
        WWW request = new WWW(link_get_leaderboard, pData);
        yield return request;
        GameManager._obj.HidePreloader();

        if (request.error != null)
        {


        }
        else
        {
            m_LeaderboardData = new List<SetLeaderboradData>();
            var N = JSON.Parse(request.text);
            if (N["result"].AsBool)
            {
                int TotalSearchCount = N["data"]["leaderboard"].Count;
                TOTAL_PLAYERS = TotalSearchCount;
                for (int i = 0; i < TotalSearchCount; i++)
                {
                    string s_name = N["data"]["leaderboard"][i]["name"].Value;
                    string s_win = N["data"]["leaderboard"][i]["win"].Value;
                    string s_lose = N["data"]["leaderboard"][i]["lose"].Value;
                    string s_tie = N["data"]["leaderboard"][i]["tie"].Value;


                    m_LeaderboardData.Add(new SetLeaderboradData
                    {
                        s_name = s_name,
                        s_win = s_win,
                        s_lose = s_lose,
                        s_tie = s_tie
                    });

                }


                rank.m_myRank = N["data"]["position"][0]["rank"].Value;
                rank.m_myName = N["data"]["position"][0]["name"].Value;
                rank.m_myWin = N["data"]["position"][0]["win"].Value;
                rank.m_myLose = N["data"]["position"][0]["lose"].Value;
                rank.m_myTie = N["data"]["position"][0]["tie"].Value;


                if (int.Parse(rank.m_myWin) > PlayerPrefs.GetInt("TOTAL_WINS"))
                    PlayerPrefs.SetInt("TOTAL_WINS", int.Parse(rank.m_myWin));
                if (int.Parse(rank.m_myLose) > PlayerPrefs.GetInt("TOTAL_LOSE"))
                    PlayerPrefs.SetInt("TOTAL_LOSE", int.Parse(rank.m_myLose));
                if (int.Parse(rank.m_myTie) > PlayerPrefs.GetInt("TOTAL_TIE"))
                    PlayerPrefs.SetInt("TOTAL_TIE", int.Parse(rank.m_myTie));


                if (m_leaderboard)
                {
					#if UNITY_2017_1_OR_NEWER
					if ((SceneManager.GetActiveScene().name == "GameOverScene") && (KnockoutLeaderboardData._obj != null))
						#else
					if ((Application.loadedLevelName == "GameOverScene") && (KnockoutLeaderboardData._obj != null))
						#endif
                    {
                        SetLeaderboardData(m_LeaderboardData);
                    }
                }
            }
        }
    }

    public void SetLeaderboardData(List<SetLeaderboradData> m_LeaderboardData)
    {
        SetGridSize();

        for (int i = 0; i < m_LeaderboardData.Count; i++)
        {
            //playerRank
            Text rankText = LeaderboardStripArray[i].transform.GetChild(0).GetChild(0).gameObject.GetComponent<Text>();
            int rank = i + 1;
            rankText.text = rank.ToString();

            SetLeaderboradData m_Data = m_LeaderboardData[i];
            string m_name = m_Data.s_name;
            m_name = FirstCharToUpper(m_name);
            if (m_name.Length > maxNameLength)
            {
                m_name = m_name.Remove(maxNameLength, m_name.Length - maxNameLength);
                m_name += "...";

            }

            LeaderboardStripArray[i].transform.GetChild(1).GetChild(0).gameObject.GetComponent<Text>().text = m_name;
            LeaderboardStripArray[i].transform.GetChild(2).GetChild(0).gameObject.GetComponent<Text>().text = m_LeaderboardData[i].s_win;
            LeaderboardStripArray[i].transform.GetChild(3).GetChild(0).gameObject.GetComponent<Text>().text = m_LeaderboardData[i].s_lose;
            LeaderboardStripArray[i].transform.GetChild(4).GetChild(0).gameObject.GetComponent<Text>().text = m_LeaderboardData[i].s_tie;
        }

        string m_rank = string.Empty;
        string m_win = string.Empty;
        string m_lose = string.Empty;
        string m_tie = string.Empty;

        m_rank = rank.m_myRank;
        m_win = rank.m_myWin;
        m_lose = rank.m_myLose;
        m_tie = rank.m_myTie;

        youRank.transform.GetChild(0).GetChild(0).gameObject.GetComponent<Text>().text = m_rank;
        youRank.transform.GetChild(1).GetChild(0).gameObject.GetComponent<Text>().text = "You";
        youRank.transform.GetChild(2).GetChild(0).gameObject.GetComponent<Text>().text = m_win; 
        youRank.transform.GetChild(3).GetChild(0).gameObject.GetComponent<Text>().text = m_lose;
        youRank.transform.GetChild(4).GetChild(0).gameObject.GetComponent<Text>().text = m_tie;
    }

    void SetGridSize()
    {
        int countArray = 0;

        countArray = m_LeaderboardData.Count;
        for (int i = 0; i < countArray; i++)
        {
            if (LeaderboardStripArray.Count < countArray)
            {
                GameObject lds = (GameObject)Instantiate(m_strip, new Vector3(0, 0, 0), Quaternion.identity);
                lds.transform.SetParent(_parentLeaderboardData.transform);
                lds.transform.localScale = new Vector3(1f, 1f, 1f);
                LeaderboardStripArray.Add(lds);

            }
        }

        RectTransform scrollRect = GetComponent<RectTransform>();

        if (countArray > 10)
        {
            int Xcount = countArray - 10;

            scrollRect.sizeDelta = new Vector2(0f, 33 * Xcount);
        }

    }

    #endregion

    #region ReisterNewUser
    public void m_RegisterGamer()
    {
        StartCoroutine(RegisterUser());
    }

    IEnumerator RegisterUser()
    {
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


        byte[] pData = System.Text.Encoding.UTF8.GetBytes(jsonString.ToString());
        WWW request = new WWW(link_register_user, pData);
        yield return request;

        if (request.error != null)
        {

        }
        else
        {
            var N = JSON.Parse(request.text);

            if (N["result"].AsBool)
            {
                PlayerPrefs.SetInt("P_REGISTEREDUSER", 1);

                string key = N["data"]["key"].Value;
                string o_did = N["data"]["dId"].Value;
                string us_name = N["data"]["name"].Value;

                PlayerPrefs.SetString("m_key", key);
                PlayerPrefs.SetString("m_did", o_did);

                m_SubmitScore();
            }
        }
    }

    #endregion


    #region ChallengeStats
    public void SubmitCurrentStats()
    {
        StartCoroutine(SubmitStats(GameManager._obj._currentStats.s_totalmatches, GameManager._obj._currentStats.s_totalRuns, GameManager._obj._currentStats.s_ballFaced,
            GameManager._obj._currentStats.s_totaloutcounter, GameManager._obj._currentStats.s_highestindividualruns,
        GameManager._obj._currentStats.s_totalhundreds, GameManager._obj._currentStats.s_ballsforhundred, GameManager._obj._currentStats.s_totalfifties,
    GameManager._obj._currentStats.s_ballsforfifty, GameManager._obj._currentStats.s_totalthirties, GameManager._obj._currentStats.s_totalsixes,
    GameManager._obj._currentStats.s_totalfours, GameManager._obj._currentStats.s_catchout, GameManager._obj._currentStats.s_bowledout));

    }


    IEnumerator SubmitStats(int totalmatches, int score, int ballfaced, int totaloutcounter, int highestindividualruns, int totalhundreds, int ballsforhundred,
        int totalfifties, int ballsforfifty, int totalthirties, int totalsixes, int totalfours, int catchout, int bowledout)
    {
        string s_hash_key = GetHashKey(GameManager._obj.challengeStatus, PlayerPrefs.GetString("m_key")); //Key
        string s_did = PlayerPrefs.GetString("m_did");
        string s_name = PlayerPrefs.GetString("m_pname");
        string s_score = score.ToString();
        string s_ballfaced = ballfaced.ToString();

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

        byte[] pData = System.Text.Encoding.UTF8.GetBytes(jsonString.ToString());
        WWW request = new WWW(link_update_personal_stats, pData);
        yield return request;

        if (request.error != null)
        {
        }
    }

    string GetHashKey(string matchStatus, string key)
    {
        string toEncrypt = matchStatus + key;
        ASCIIEncoding enc = new ASCIIEncoding();

        SHA1Managed sha1 = new SHA1Managed();
        byte[] dataToHash = enc.GetBytes(toEncrypt);
        byte[] dataHashed = sha1.ComputeHash(dataToHash);
        string hash = BitConverter.ToString(dataHashed).Replace("-", string.Empty).ToLowerInvariant();

        return hash;
    }

    #endregion

    #region Helpers

    string FirstCharToUpper(string input)
    {
        string N = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(input);
        return N;
    }
    #endregion
}
