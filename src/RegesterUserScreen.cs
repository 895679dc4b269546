using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.Security.Cryptography;
using System.Text;
using SimpleJSON;
using System.Globalization;
using System.Collections.Generic;

public class RegesterUserScreen : MonoBehaviour
{
    string m_uID;
    public string m_userName;
    public string link_register_user,
                    link_update_score,
                    link_badwords;

    static List<string> BadWords = new List<string>(new string[] { "shit", "fuck", "asshole", "bitches", "bitch", "cunt", "cock", "nigger", "bastard", "faggot", "suck", "dick", "crap", "blows", "fag", "ass" , "gay", "chut", "choot", "lund", "land" });
    static List<string> addNaughtyWords = new List<string>(new string[] { "shoot", "fool", "animal", "dogs", "dog", "corn", "rooster", "newbie", "plaster", "piglet", "rock", "deck", "rap", "shows", "pig", "donkey", "happy", "bhut", "bhoot", "leaf", "leaf" });
    string filterStr = "Reg User";
    public GameObject EditButn;
    public GameObject WelcomeText;

    // Use this for initialization
    void Start()
    {
        if (!GameManager._obj.b_editName )
        {
			#if UNITY_2017_1_OR_NEWER
			if (SceneManager.GetActiveScene ().name == "IntroScene") 
			#else
			if (Application.loadedLevelName == "IntroScene") 
			#endif
            {
                if (!GameManager._obj.m_isBadWordsFetched && ThirdParties.i.IsInternetAvailable() )
                {
                    StartCoroutine(GetBadwordsList());
                }

                if (PlayerPrefs.GetInt("P_REGISTEREDUSER") == 0)
                {
                    if (PlayerPrefs.GetString("m_pname").Length > 2 )
                    {
                        GameManager._obj.m_userName = PlayerPrefs.GetString("m_pname");
                        HideEnterNameBg_DJ();
                        ShowUserName();
                        ButtonHandler._obj.ShowSelectPicture();
                        //No need to enter user name, he already has entered his name. just register him
                        m_RegisterGamer();
                    }
                    else
                        ShowEnterNameBg_DJ();
                }
                else
                {
                    ShowUserName();
                    HideEnterNameBg_DJ();
                    ButtonHandler._obj.ShowPictureScreenChild(PlayerPrefs.GetString("PictureSelectedFrom"));
                }
            }
        }
    }

    IEnumerator GetBadwordsList()
    {
        WWW _www = new WWW(link_badwords);
        yield return _www;

        if (_www.error != null)
        {
        }
        else if (_www != null)
        {
            var N = JSON.Parse(_www.text);

            if (N["Badwords"].Count > 0)
            {
                GameManager._obj.m_isBadWordsFetched = true;
                for (int i = 0; i < N["Badwords"].Count; i++)
                {
                    if (BadWords.IndexOf(N["Badwords"][i]) == -1)
                    {
                        BadWords.Add(N["Badwords"][i]);
                        addNaughtyWords.Add(N["Naughtywords"][i]);
                    }
                }
            }
        }
    }

    void ShowUserName()
    {
		#if UNITY_2017_1_OR_NEWER
		if (SceneManager.GetActiveScene().name == "IntroScene")
		#else
		if (Application.loadedLevelName == "IntroScene")
		#endif
        {
            string m_name = FirstCharToUpper(PlayerPrefs.GetString("m_pname"));
            if (m_name.Length > GameManager._obj.maxNameLength)
            {
                m_name = m_name.Remove(GameManager._obj.maxNameLength, m_name.Length - GameManager._obj.maxNameLength);
                m_name += "..";
            }
            WelcomeText.GetComponent<Text>().text = "Welcome " + m_name;
            EditButn.SetActive(true);
            WelcomeText.SetActive(true);
        }
    }

	void ShowEnterNameBg_DJ(){
		GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0,0);
        EditButn.SetActive(false);
        WelcomeText.SetActive(false);
    }

    void HideEnterNameBg_DJ()
    {
        GetComponent<RectTransform>().anchoredPosition = new Vector2(10000, 10000);
        EditButn.SetActive(true);
        WelcomeText.SetActive(true);
    }

	public void HideEnterNameBg(){
        GameManager._obj.m_isEnterNameOn = false;
        HideEnterNameBg_DJ();
	}

    public void SetUserName(string _name)
    {
        GameManager._obj.m_userName = _name;
    }

    public void EditName()
    {
        GameManager._obj.m_isEnterNameOn = true;//To determine from GameManager, if user wants to edit the name again and not directly go to game screen
        ShowEnterNameBg_DJ();
    }

    string FirstCharToUpper(string input)
    {
        string N = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(input);

        return N;
    }

    public void ContinueGame()
    {
        if (PlayerPrefs.GetInt("P_REGISTEREDUSER") == 0)
        {
            ButtonHandler._obj.ShowSelectPicture(); //Show select pic after entering name
        }

        EditButn.SetActive(true);
        GameManager._obj.b_editName = false;
        WelcomeText.SetActive(true);

        string userName = GameManager._obj.m_userName;
        int i;

        for (i = 0; i < BadWords.Count; i++)
        {
            if (userName.Contains(BadWords[i]))
            {
                string nvalue = BadWords[i];
                userName = userName.Replace(nvalue, addNaughtyWords[i]);

                int sp = 0;

                for (int j = 0; j < userName.Length; j++)
                {
                    if ((userName[j] == ' ') || (userName[j] == '\t'))
                    {
                        sp = sp + 1;
                    }
                    else
                        break;
                }
                userName = userName.Remove(0, sp);

                if (sp >= 3)
                {
                    userName = "???";
                }

                break;

            }
        }

        int spaces = 0;

        for (int j = 0; j < userName.Length; j++)
        {
            if ((userName[j] == ' ') || (userName[j] == '\t'))
            {
                spaces = spaces + 1;
            }
            else
                break;
        }
        userName = userName.Remove(0, spaces);

        if (spaces >= 3)
        {
            userName = "???";
        }

        GameManager._obj.m_userName = userName;
        m_userName = GameManager._obj.m_userName;
        HideEnterNameBg_DJ();
        PlayerPrefs.SetString("m_pname", GameManager._obj.m_userName);
        ShowUserName();

        GameManager._obj.b_editName = false;

        //No need to enter user name, he already has entered his name. just register him
        m_RegisterGamer();

        string WRD_str = userName;

        if (WRD_str.Length > GameManager._obj.maxNameLength)
        {
            WRD_str = WRD_str.Remove(GameManager._obj.maxNameLength, WRD_str.Length - GameManager._obj.maxNameLength);
            WRD_str += "...";
        }

        WelcomeText.GetComponent<Text>().text = "Welcome " + FirstCharToUpper(WRD_str);
        AlignNameToCenter(WelcomeText.transform.parent.gameObject, WRD_str);

    }

    void AlignNameToCenter(GameObject _nameText, string _nameStr)
    {
        _nameText.GetComponent<RectTransform>().anchoredPosition = new Vector2(65 - (_nameStr.Length * 5), -240);
    }

    public void m_SubmitScore()
    {
        StartCoroutine(SubmitScore(1));
        StartCoroutine(SubmitScore(3));
        StartCoroutine(SubmitScore(5));

        StartCoroutine(SubmitScoreDaily("1", 0, "0"));
        StartCoroutine(SubmitScoreDaily("3", 0, "0"));
        StartCoroutine(SubmitScoreDaily("5", 0, "0"));
    }

    string GetHashKey(float score, string key)
    {
        string matchStatus = score.ToString();
        string toEncrypt = matchStatus + key;

        ASCIIEncoding enc = new ASCIIEncoding();
        SHA1Managed sha1 = new SHA1Managed();
        byte[] dataToHash = enc.GetBytes(toEncrypt);
        byte[] dataHashed = sha1.ComputeHash(dataToHash);
        string hash = BitConverter.ToString(dataHashed).Replace("-", string.Empty).ToLowerInvariant();


        return hash;
    }


    IEnumerator SubmitScoreDaily(string level, int score, string balls)
    {
        string m_hash_key = GetHashKey(score, PlayerPrefs.GetString("m_key"));
        string m_did = PlayerPrefs.GetString("m_did");
        string m_name = PlayerPrefs.GetString("m_pname");
        string m_score = score.ToString();
        string m_balls = balls;

        JSONObject jsonString = new JSONObject();
        jsonString.AddField("dId", m_did);
        jsonString.AddField("pName", m_name);
        jsonString.AddField("score", m_score);
        jsonString.AddField("ball", m_balls);
        jsonString.AddField("hash", m_hash_key);
        jsonString.AddField("daily", "1");
        jsonString.AddField("level", level);



        byte[] pData = System.Text.Encoding.UTF8.GetBytes(jsonString.ToString());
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

    IEnumerator SubmitScore(int level)
    {
        string m_hash_key = GetHashKey(0, PlayerPrefs.GetString("m_key")); //Key
        string m_did = PlayerPrefs.GetString("m_did");
        string m_name = PlayerPrefs.GetString("m_pname");
        string m_score = "0";
        string m_balls = "0";

        JSONObject jsonString = new JSONObject();
        jsonString.AddField("dId", m_did);
        jsonString.AddField("pName", m_name);
        jsonString.AddField("score", m_score);
        jsonString.AddField("ball", m_balls);
        jsonString.AddField("hash", m_hash_key);
        jsonString.AddField("level", level);

        byte[] pData = System.Text.Encoding.UTF8.GetBytes(jsonString.ToString());
        WWW request = new WWW(link_update_score, pData);
        yield return request;

        if (request.error != null)
        {

        }
    }

    public void m_RegisterGamer()
    {
        StartCoroutine(RegisterUser());
    }

    IEnumerator RegisterUser()
    {
        m_uID = SystemInfo.deviceUniqueIdentifier;

        JSONObject jsonString = new JSONObject();
        jsonString.AddField("uid", m_uID);
        jsonString.AddField("pName", GameManager._obj.m_userName);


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

                HideEnterNameBg_DJ();

                m_SubmitScore();
                DailyRewards._obj.CheckDateCalculation();
            }

        }
    }
}
