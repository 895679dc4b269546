using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using SimpleJSON;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class KnockoutLeaderboardData : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it points at whichever instance woke last.
    /// </summary>
    public static KnockoutLeaderboardData _obj;
    /// <summary>
    /// Pool of instantiated row objects, reused across refreshes. It is created in Awake so
    /// SetGridSize can append to it.
    /// </summary>
    private List<GameObject> LeaderboardStripArray;
    public GameObject m_strip;
    public GameObject _parentLeaderboardData;
    public GameObject youRank;
    public Transform buttonsParent;
    public string link_register_user;
    public string link_update_score;
    public string link_get_leaderboard;
    public string link_update_personal_stats;
    public string get_personal_stats;
    private string m_uID;
    public string m_userName;
    /// <summary>
    /// Longer names are cut to this many characters plus "...".
    /// </summary>
    public int maxNameLength = 12;
    /// <summary>
    /// Set to the number of entries in the fetched leaderboard.
    /// </summary>
    public int TOTAL_PLAYERS;
    /// <summary>
    /// Filled from the first element of the response's "position" array.
    /// </summary>
    public KnockoutLeaderboardData.RankData rank;
    public List<KnockoutLeaderboardData.SetLeaderboradData> m_LeaderboardData;
    public GameObject m_leaderboard;
    private string filterStr = "QM";

    private void Awake()
    {
        KnockoutLeaderboardData._obj = this;
        this.LeaderboardStripArray = new List<GameObject>();
    }

    private void Start()
    {
        // Nothing happens outside KNOCKOUT mode, when offline, or outside GameOverScene.
        if (!(GameManager._obj.SelectedMode == "KNOCKOUT"))
            return;
        if (ThirdParties.i.IsInternetAvailable())
        {
            if (!(SceneManager.GetActiveScene().name == "GameOverScene"))
                return;
            // A player who is not yet registered is registered first; RegisterUser then submits
            // the score with the key and dId it stored.
            if (PlayerPrefs.GetInt("P_REGISTEREDUSER") == 1)
                this.m_SubmitScore();
            else
                this.m_RegisterGamer();
        }
    }

    public void m_SubmitScore()
    {
        StartCoroutine(this.SubmitScore());
    }

    /// <summary>
    /// Only w.error is checked; the response body is never read. A network error ends the chain
    /// silently, and success moves on to fetching the leaderboard.
    /// </summary>
    private IEnumerator SubmitScore()
    {
        // The score is hashed as a float but sent as int text. For whole numbers both give the
        // same digits, e.g. 120 becomes "120".
        string m_hash_key = this.GetHashKey((float) GameManager._obj.GAME_SCORE_NEW, PlayerPrefs.GetString("m_key"));
        string m_did = PlayerPrefs.GetString("m_did");
        string m_name = PlayerPrefs.GetString("m_pname");
        string m_score = GameManager._obj.GAME_SCORE_NEW.ToString();
        string m_balls = GameManager._obj.BALLS_FACED.ToString();
        JSONObject jsonString = new JSONObject();
        jsonString.AddField("dId", m_did);
        jsonString.AddField("pName", m_name);
        jsonString.AddField("score", m_score);
        jsonString.AddField("ball", m_balls);
        jsonString.AddField("hash", m_hash_key);
        byte[] bytes = Encoding.UTF8.GetBytes(jsonString.ToString());
        WWW w = new WWW(this.link_update_score, bytes);
        yield return (object) w;
        if (w.error != null)
        {
            yield break;
        }
        else
        {
            this.m_GetLeaderBoard();
        }
    }

    public void m_GetLeaderBoard()
    {
        StartCoroutine(this.GetLeaderBoard());
    }

    /// <summary>
    /// Posts only the stored dId and reads back the top list plus this player's own position.
    /// </summary>
    private IEnumerator GetLeaderBoard()
    {
        GameManager._obj.ShowPreloader("Knockout Leaderboard", "Fetching Knockout Leaderboard Data");
        this.m_LeaderboardData = new List<KnockoutLeaderboardData.SetLeaderboradData>();
        string m_dId = PlayerPrefs.GetString("m_did");
        JSONObject jsonString = new JSONObject(JSONObject.Type.OBJECT);
        jsonString.AddField("dId", m_dId);
        byte[] bytes = Encoding.ASCII.GetBytes(jsonString.ToString());
        WWW www = new WWW(this.link_get_leaderboard, bytes);
        yield return (object) www;
        // Hidden before the error check, so a failed request does not leave the preloader showing.
        GameManager._obj.HidePreloader();
        if (www.error != null)
        {
            yield break;
        }
        else
        {
            // Starting a new list drops old rows. If "result" is false, the list stays empty, and
            // neither the UI nor rank is touched.
            this.m_LeaderboardData = new List<KnockoutLeaderboardData.SetLeaderboradData>();
            JSONNode jsonNode = JSON.Parse(www.text);
            if (jsonNode["result"].AsBool)
            {
                // Each entry's name, highscore and balls are kept as raw strings.
                int count = jsonNode["data"]["leaderboard"].Count;
                this.TOTAL_PLAYERS = count;
                for (int index = 0; index < count; ++index)
                {
                    string str1 = jsonNode["data"]["leaderboard"][index]["name"].Value;
                    string str2 = jsonNode["data"]["leaderboard"][index]["highscore"].Value;
                    string str3 = jsonNode["data"]["leaderboard"][index]["balls"].Value;
                    this.m_LeaderboardData.Add(new KnockoutLeaderboardData.SetLeaderboradData()
                    {
                        s_name = str1,
                        s_score = str2,
                        s_balls = str3
                    });
                }
                this.rank.m_myRank = jsonNode["data"]["position"][0]["rank"].Value;
                this.rank.m_myName = jsonNode["data"]["position"][0]["name"].Value;
                this.rank.m_myScore = jsonNode["data"]["position"][0]["highscore"].Value;
                this.rank.m_myBalls = jsonNode["data"]["position"][0]["balls"].Value;
                // Raises the locally stored best only upward. Server 150 with stored 120 stores
                // 150, while server 100 keeps 120. Text that is not a number makes int.Parse
                // throw, which ends the coroutine before the UI is filled.
                if (int.Parse(this.rank.m_myScore) > PlayerPrefs.GetInt("knockout_mode"))
                    PlayerPrefs.SetInt("knockout_mode", int.Parse(this.rank.m_myScore));
                // Rows are drawn only when a leaderboard object is assigned and the scene is still
                // GameOverScene.
                if ((bool) (UnityEngine.Object) this.m_leaderboard && SceneManager.GetActiveScene().name == "GameOverScene" && (UnityEngine.Object) KnockoutLeaderboardData._obj != (UnityEngine.Object) null)
                    this.SetLeaderboardData(this.m_LeaderboardData);
            }
            yield break;
        }
    }

    /// <summary>
    /// Each row's children 0 to 3 each hold a Text in their first child: position, name, score and
    /// balls. SetGridSize sizes the pool from the m_LeaderboardData field, not this parameter, so
    /// the two must have the same count.
    /// </summary>
    public void SetLeaderboardData(List<KnockoutLeaderboardData.SetLeaderboradData> m_LeaderboardData)
    {
        this.SetGridSize();
        for (int index = 0; index < m_LeaderboardData.Count; ++index)
        {
            GameObject gameObject1 = this.LeaderboardStripArray[index].transform.GetChild(0).GetChild(0).gameObject;
            // The displayed position is the list index plus one, not a rank from the server.
            int num1 = index + 1;
            string str1 = num1.ToString();
            gameObject1.GetComponent<Text>().text = str1;
            KnockoutLeaderboardData.SetLeaderboradData leaderboradData1 = m_LeaderboardData[index];
            string input = leaderboradData1.s_name;
            // Title-cases every word with the current culture, e.g. "ace batter" becomes "Ace
            // Batter".
            string str2 = this.FirstCharToUpper(input);
            if (str2.Length > this.maxNameLength)
            {
                // Keeps the first maxNameLength characters. A 15-character name with a limit of 12
                // shows 12 characters plus "...".
                string str3 = str2.Remove(this.maxNameLength, str2.Length - this.maxNameLength);
                str2 = str3 + "...";
            }
            GameObject gameObject2 = this.LeaderboardStripArray[index].transform.GetChild(1).GetChild(0).gameObject;
            string str4 = str2;
            gameObject2.GetComponent<Text>().text = str4;
            GameObject gameObject3 = this.LeaderboardStripArray[index].transform.GetChild(2).GetChild(0).gameObject;
            KnockoutLeaderboardData.SetLeaderboradData leaderboradData2 = m_LeaderboardData[index];
            string s_score = leaderboradData2.s_score;
            gameObject3.GetComponent<Text>().text = s_score;
            GameObject gameObject4 = this.LeaderboardStripArray[index].transform.GetChild(3).GetChild(0).gameObject;
            KnockoutLeaderboardData.SetLeaderboradData leaderboradData3 = m_LeaderboardData[index];
            string s_balls = leaderboradData3.s_balls;
            gameObject4.GetComponent<Text>().text = s_balls;
        }
        // The player's own row shows the server-reported rank and the literal "You" instead of the
        // name.
        string m_myRank = this.rank.m_myRank;
        string m_myScore = this.rank.m_myScore;
        string m_myBalls = this.rank.m_myBalls;
        this.youRank.transform.GetChild(0).GetChild(0).gameObject.GetComponent<Text>().text = m_myRank;
        this.youRank.transform.GetChild(1).GetChild(0).gameObject.GetComponent<Text>().text = "You";
        this.youRank.transform.GetChild(2).GetChild(0).gameObject.GetComponent<Text>().text = m_myScore;
        this.youRank.transform.GetChild(3).GetChild(0).gameObject.GetComponent<Text>().text = m_myBalls;
    }

    /// <summary>
    /// Strips are only ever added, never removed, so the pool grows to the largest count seen. A
    /// shorter later list hides the extra rows.
    /// </summary>
    private void SetGridSize()
    {
        int count = this.m_LeaderboardData.Count;
        for (int index = 0; index < count; ++index)
        {
            // Adds only the shortfall. With 8 pooled rows and 10 entries, the first two iterations
            // add one each and the rest do nothing.
            if (this.LeaderboardStripArray.Count < count)
            {
                GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.m_strip, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity);
                gameObject.transform.SetParent(this._parentLeaderboardData.transform);
                // Scale is reset to 1 after parenting, so the new row matches the scale of the
                // rows already pooled.
                gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                this.LeaderboardStripArray.Add(gameObject);
            }
        }
        for (int index = 0; index < this.LeaderboardStripArray.Count; ++index)
            this.LeaderboardStripArray[index].SetActive(index < count);
        // The component's own RectTransform grows only beyond 10 rows, at 33 units per extra row.
        // For example, 14 entries give a height of 4 × 33 = 132. With 10 or fewer entries, the
        // previous size is left unchanged.
        RectTransform component = this.transform.GetComponent<RectTransform>();
        if (count <= 10)
            return;
        int num1 = count - 10;
        component.sizeDelta = new Vector2(0.0f, (float) (33 * num1));
    }

    public void m_RegisterGamer()
    {
        StartCoroutine(this.RegisterUser());
    }

    /// <summary>
    /// Hides any "EnterName" object, then sends the device's unique identifier with the stored
    /// name. On a success result it stores the returned key and dId, then submits the score. On
    /// failure it stops without retrying.
    /// </summary>
    private IEnumerator RegisterUser()
    {
        GameObject EnterName = GameObject.Find("EnterName");
        if ((bool) (UnityEngine.Object) EnterName)
            EnterName.SetActive(false);
        this.m_uID = SystemInfo.deviceUniqueIdentifier;
        this.m_userName = PlayerPrefs.GetString("m_pname");
        JSONObject jsonString = new JSONObject();
        jsonString.AddField("uid", this.m_uID);
        jsonString.AddField("pName", this.m_userName);
        byte[] bytes = Encoding.UTF8.GetBytes(jsonString.ToString());
        WWW www = new WWW(this.link_register_user, bytes);
        yield return (object) www;
        if (www.error != null)
        {
            yield break;
        }
        else
        {
            JSONNode jsonNode = JSON.Parse(www.text);
            if (jsonNode["result"].AsBool)
            {
                // Once this flag is set, later game-over screens skip registration and submit
                // directly.
                PlayerPrefs.SetInt("P_REGISTEREDUSER", 1);
                string str1 = jsonNode["data"]["key"].Value;
                string str2 = jsonNode["data"]["dId"].Value;
                string str3 = jsonNode["data"]["name"].Value;
                PlayerPrefs.SetString("m_key", str1);
                PlayerPrefs.SetString("m_did", str2);
                this.m_SubmitScore();
            }
            yield break;
        }
    }

    /// <summary>
    /// Forwards every counter of GameManager's current stats in the order SubmitStats expects.
    /// </summary>
    public void SubmitCurrentStats()
    {
        StartCoroutine(this.SubmitStats(GameManager._obj._currentStats.s_totalmatches, GameManager._obj._currentStats.s_totalRuns, GameManager._obj._currentStats.s_ballFaced, GameManager._obj._currentStats.s_totaloutcounter, GameManager._obj._currentStats.s_highestindividualruns, GameManager._obj._currentStats.s_totalhundreds, GameManager._obj._currentStats.s_ballsforhundred, GameManager._obj._currentStats.s_totalfifties, GameManager._obj._currentStats.s_ballsforfifty, GameManager._obj._currentStats.s_totalthirties, GameManager._obj._currentStats.s_totalsixes, GameManager._obj._currentStats.s_totalfours, GameManager._obj._currentStats.s_catchout, GameManager._obj._currentStats.s_bowledout));
    }

    /// <summary>
    /// The hash uses the score argument (total runs) with the same stored key. Score and ballsFaced
    /// are sent as strings, while the other counters are added as numbers. The response is awaited
    /// but not examined.
    /// </summary>
    private IEnumerator SubmitStats(int totalmatches, int score, int ballfaced, int totaloutcounter, int highestindividualruns, int totalhundreds, int ballsforhundred, int totalfifties, int ballsforfifty, int totalthirties, int totalsixes, int totalfours, int catchout, int bowledout)
    {
        string m_hash_key = this.GetHashKey((float) score, PlayerPrefs.GetString("m_key"));
        string m_did = PlayerPrefs.GetString("m_did");
        string m_name = PlayerPrefs.GetString("m_pname");
        string s_score = score.ToString();
        string s_ballfaced = ballfaced.ToString();
        JSONObject jsonString = new JSONObject();
        jsonString.AddField("dId", m_did);
        jsonString.AddField("pName", m_name);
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
        jsonString.AddField("hash", m_hash_key);
        byte[] bytes = Encoding.UTF8.GetBytes(jsonString.ToString());
        WWW w = new WWW(this.link_update_personal_stats, bytes);
        yield return (object) w;
    }

    /// <summary>
    /// Concatenates the score text with the key, encodes it as ASCII, hashes it with SHA-1 and
    /// returns 40 lowercase hex digits without dashes. Any non-ASCII character in the key is
    /// encoded as '?' before hashing.
    /// </summary>
    private string GetHashKey(float score, string key)
    {
        string s = score.ToString() + key;
        return BitConverter.ToString(new SHA1Managed().ComputeHash(new ASCIIEncoding().GetBytes(s))).Replace("-", string.Empty).ToLowerInvariant();
    }

    /// <summary>
    /// Capitalizes every word, not just the first character.
    /// </summary>
    private string FirstCharToUpper(string input)
    {
        return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(input);
    }

    /// <summary>
    /// Strings exactly as received from the server, including the rank.
    /// </summary>
    public struct RankData
    {
        public string m_myRank;
        public string m_myName;
        public string m_myScore;
        public string m_myBalls;
    }

    /// <summary>
    /// One leaderboard row: name, high score and balls, all kept as server text.
    /// </summary>
    public struct SetLeaderboradData
    {
        public string s_name;
        public string s_score;
        public string s_balls;
    }
}
