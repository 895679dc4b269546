/*
 * Shows the team leaderboard for the IPL mode after a game and adds the player's score to it.
 * Start seeds default standings in PlayerPrefs on first run and shows the game score. When online
 * it posts the pending total through the PostScore coroutine; otherwise OfflineScore draws the
 * cached standings. Both drawing paths fill each row with a formatted score and a team logo. They
 * mark the row of GameManager's selected team by swapping its background, darkening its text and
 * moving the score popup beside it. The "IPL_SAVED_SCORE" key holds score not yet delivered and is
 * reset to 0 only after a successful server response.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;


public class IPLTeamLeaderboard : MonoBehaviour
{

    /// <summary>
    /// Endpoint that receives the JSON body from PostScore; the response is read as an array of
    /// objects with "Team" and "Score" fields, in the order the rows are drawn.
    /// </summary>
    public string url;

    /// <summary>
    /// Row-indexed lists: index i of TeamStatsLogo, TeamNameText and TeamLogoPosition all describe
    /// the same leaderboard row. TeamNameText receives the row's formatted score, not a team name.
    /// </summary>
    public List<Image> TeamStatsLogo;
    public List<Text> TeamNameText;

    /// <summary>
    /// Filled in response order by PostScore; they are created in Start, so PostScore must not run
    /// before Start has executed.
    /// </summary>
    List<int> TeamScore;
    List<string> TeamName;
    List<float> percentScore;

    /// <summary>
    /// Each row's RectTransform must have an Image as child 0 and a Text as child 4, because the
    /// highlight code fetches them by child index.
    /// </summary>
    public List<RectTransform> TeamLogoPosition;
    public RectTransform yourScorePopup;
    public Text yourScore;
    public Sprite yourScoreHighlight;

    /// <summary>
    /// One sprite per team code; both drawing paths pick the sprite by comparing the stored or
    /// received team string with these codes.
    /// </summary>
    public Sprite miLogo, glLogo, ddLogo, rpsLogo, rcbLogo, srhLogo, kxipLogo, kkrLogo;
    /// <summary>
    /// Default order used to seed slots 1 to 8 on first run.
    /// </summary>
    List<string> OfflineTeamName = new List<string>() { "MI", "GL", "DD", "RPS", "RCB", "SRH", "KXIP", "KKR" };
    /// <summary>
    /// Offset added to the highlighted row's anchored position to place the popup, e.g. a row at
    /// (20, -150) puts the popup at (123.5, -150).
    /// </summary>
    float yOffset = 0, xOffset = 103.5f;

    /// <summary>
    /// Starts at 8, the seeded total of eight teams at score 1, and each server score is added onto
    /// it.
    /// </summary>
    int TOTAL_SCORE = 8;
    // Use this for initialization
    void Start()
    {
        // Other modes leave PlayerPrefs untouched and send no request.
        if (GameManager._obj.SelectedMode != "IPL")
        {
            return;
        }
        // GetInt returns 0 for a missing key, so seeding runs only while "IPL_INIT" has not yet
        // been stored.
        if (PlayerPrefs.GetInt("IPL_INIT") == 0)
        {
            PlayerPrefs.SetInt("IPL_INIT", 1);
            for (int i = 0; i < 8; i++)
            {
                PlayerPrefs.SetInt("IPL_Score_" + (i + 1), 1);
                PlayerPrefs.SetString("IPL_Team_" + (i + 1), OfflineTeamName[i]);
            }
            PlayerPrefs.SetInt("IPL_TOTAL_SCORE_STATS", 8); ;
        }
        // "##,###" renders 0 as an empty string, which is why the next check writes "0"
        // explicitly; 12345 becomes "12,345".
        yourScore.text = GameManager._obj.GAME_SCORE.ToString("##,###");
        if (GameManager._obj.GAME_SCORE == 0)
        {
            yourScore.text = "0";
        }
        TeamScore = new List<int>();
        TeamName = new List<string>();
        if (ThirdParties.i.IsInternetAvailable())
        {
            // Pending score plus this game, e.g. 300 saved + 150 = 450 sent. The saved value is
            // not changed here; PostScore clears it or adds this game's score to it, depending on
            // the outcome.
            int i = PlayerPrefs.GetInt("IPL_SAVED_SCORE") + GameManager._obj.GAME_SCORE;
            UpdateScoreToServer(i, GameManager._obj.SELECTED_TEAM);
        }
        else
        {
            // Draws the cached standings first; this game's score is only added to the pending
            // total, not to any team slot.
            OfflineScore();
            int i = PlayerPrefs.GetInt("IPL_SAVED_SCORE") + GameManager._obj.GAME_SCORE;
            PlayerPrefs.SetInt("IPL_SAVED_SCORE", i);
        }
    }
    /// <summary>
    /// Public entry that starts the upload coroutine on this behaviour, so the upload is tied to
    /// this object's lifetime.
    /// </summary>
    public void UpdateScoreToServer(int score, string team)
    {
        StartCoroutine(PostScore(score, team));
    }

    /// <summary>
    /// Sends the score and team, then redraws from the server ranking on success or falls back to
    /// the cached standings on error. In both outcomes the pending total ends in a consistent
    /// state.
    /// </summary>
    IEnumerator PostScore(int score, string team)
    {
        JSONObject form = new JSONObject();
        form.AddField("action", "send");
        form.AddField("score", score);
        form.AddField("team", team);

        // Passing a byte body makes WWW issue a POST; the JSON text is encoded as ASCII.
        WWW request = new WWW(url, System.Text.Encoding.ASCII.GetBytes(form.ToString()));

        // Execution resumes here only once the request has finished or failed.
        yield return request;
        CancelInvoke("RequestTimedOut");
        // Failure takes the same path as being offline: the cache is drawn and this game's score
        // joins the pending total for the next upload.
        if (request.error != null)
        {
            OfflineScore();
            int i = PlayerPrefs.GetInt("IPL_SAVED_SCORE") + GameManager._obj.GAME_SCORE;
            PlayerPrefs.SetInt("IPL_SAVED_SCORE", i);
        }
        else
        {

            var ipltop = SimpleJSON.JSON.Parse(request.text);
            // Cleared before parsing because the whole pending total was part of the request that
            // just succeeded.
            PlayerPrefs.SetInt("IPL_SAVED_SCORE", 0);
            for (int i = 0; i < ipltop.Count; i++)
            {

                string name = ipltop[i]["Team"].Value;
                int scor = ipltop[i]["Score"].AsInt;
                // Slot i+1 is overwritten in response order, so a later offline view shows the
                // last standings received from the server.
                PlayerPrefs.SetInt("IPL_Score_" + (i + 1), scor);
                PlayerPrefs.SetString("IPL_Team_" + (i + 1), name);
                // Running sum over the response, e.g. scores 100 and 50 store 8 + 100 + 50 = 158.
                TOTAL_SCORE += scor; 
                PlayerPrefs.SetInt("IPL_TOTAL_SCORE_STATS", TOTAL_SCORE);
                TeamScore.Add(scor);
                TeamName.Add(name);

            }

            // An empty response leaves every row as it was in the scene.
            if (TeamScore.Count > 0)
            {

                // Bounded by the response count, so each row list needs at least that many entries
                // or indexing throws.
                for (int i = 0; i < TeamScore.Count; i++)
                {
                    // Empty concatenation turns the formatted score into the row text; a score of
                    // 0 displays as empty.
                    TeamNameText[i].text = "" +
                        TeamScore[i].ToString("##,###");

                    // Separate checks per code; since the codes differ, at most one matches, and
                    // an unknown code leaves the row's logo unchanged.
                    if (TeamName[i] == "MI")
                    {
                        SetTeamLogo(TeamStatsLogo[i], miLogo);
                        if (GameManager._obj.SELECTED_TEAM == "MI")
                        {
                            // Highlight for the player's team: highlight sprite on child 0, black
                            // text on child 4.
                            TeamLogoPosition[i].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
                            TeamLogoPosition[i].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
                            // If the selected team appears in several rows, the popup ends at the
                            // last one drawn.
                            yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + xOffset, TeamLogoPosition[i].anchoredPosition.y + yOffset);
                        }
                    }
                    if (TeamName[i] == "GL")
                    {
                        SetTeamLogo(TeamStatsLogo[i], glLogo);
                        if (GameManager._obj.SELECTED_TEAM == "GL")
                        {
                            TeamLogoPosition[i].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
                            TeamLogoPosition[i].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
                            yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + xOffset, TeamLogoPosition[i].anchoredPosition.y + yOffset);
                        }
                    }
                    if (TeamName[i] == "DD")
                    {
                        SetTeamLogo(TeamStatsLogo[i], ddLogo);
                        if (GameManager._obj.SELECTED_TEAM == "DD")
                        {
                            TeamLogoPosition[i].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
                            TeamLogoPosition[i].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
                            yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + xOffset, TeamLogoPosition[i].anchoredPosition.y + yOffset);
                        }
                    }
                    if (TeamName[i] == "RPS")
                    {
                        SetTeamLogo(TeamStatsLogo[i], rpsLogo);
                        if (GameManager._obj.SELECTED_TEAM == "RPS")
                        {
                            TeamLogoPosition[i].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
                            TeamLogoPosition[i].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
                            yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + xOffset, TeamLogoPosition[i].anchoredPosition.y + yOffset);
                        }
                    }
                    if (TeamName[i] == "RCB")
                    {
                        SetTeamLogo(TeamStatsLogo[i], rcbLogo);
                        if (GameManager._obj.SELECTED_TEAM == "RCB")
                        {
                            TeamLogoPosition[i].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
                            TeamLogoPosition[i].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
                            yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + xOffset, TeamLogoPosition[i].anchoredPosition.y + yOffset);
                        }
                    }
                    if (TeamName[i] == "SRH")
                    {
                        SetTeamLogo(TeamStatsLogo[i], srhLogo);
                        if (GameManager._obj.SELECTED_TEAM == "SRH")
                        {
                            TeamLogoPosition[i].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
                            TeamLogoPosition[i].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
                            yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + xOffset, TeamLogoPosition[i].anchoredPosition.y + yOffset);
                        }
                    }
                    if (TeamName[i] == "KXIP")
                    {
                        SetTeamLogo(TeamStatsLogo[i], kxipLogo);
                        if (GameManager._obj.SELECTED_TEAM == "KXIP")
                        {
                            TeamLogoPosition[i].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
                            TeamLogoPosition[i].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
                            yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + xOffset, TeamLogoPosition[i].anchoredPosition.y + yOffset);
                        }
                    }
                    if (TeamName[i] == "KKR")
                    {
                        SetTeamLogo(TeamStatsLogo[i], kkrLogo);
                        if (GameManager._obj.SELECTED_TEAM == "KKR")
                        {
                            TeamLogoPosition[i].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
                            TeamLogoPosition[i].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
                            yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + xOffset, TeamLogoPosition[i].anchoredPosition.y + yOffset);
                        }
                    }

                }
            }
        }

    }

    /// <summary>
    /// Builds a new Sprite over the full texture of sprt with a centred pivot, using the texture
    /// bounds rather than sprt's own rect, and assigns it to the Image. Each call allocates another
    /// Sprite.
    /// </summary>
    void SetTeamLogo(Image teamLogo, Sprite sprt)
    {
        Texture2D texture = sprt.texture;
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        teamLogo.sprite = sprite;
    }

    /// <summary>
    /// Redraws eight rows purely from the cached PlayerPrefs slots, so the row lists need at least
    /// eight entries.
    /// </summary>
    void OfflineScore()
    {
        for (int i = 0; i < 8; i++)
        {
            // A missing slot reads as 0 and therefore shows as empty text.
            TeamNameText[i].text = "" +
                 PlayerPrefs.GetInt("IPL_Score_" + (i + 1)).ToString("##,###");

            // Chain of comparisons on the slot's stored team code; a code matching none of them
            // leaves that row's logo as it was.
            if (PlayerPrefs.GetString("IPL_Team_" + (i + 1)) == "MI")
            {
                // Same logo and highlight steps as the online path, driven by the cached team code
                // instead of the response.
                SetTeamLogo(TeamStatsLogo[i], miLogo);
                if (GameManager._obj.SELECTED_TEAM == "MI")
                {
                    TeamLogoPosition[i].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
                    TeamLogoPosition[i].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
                    yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + xOffset, TeamLogoPosition[i].anchoredPosition.y + yOffset);
                }
                    
            }

            else if (PlayerPrefs.GetString("IPL_Team_" + (i + 1)) == "GL")
            {
                SetTeamLogo(TeamStatsLogo[i], glLogo);
                if (GameManager._obj.SELECTED_TEAM == "GL")
                {
                    TeamLogoPosition[i].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
                    TeamLogoPosition[i].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
                    yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + xOffset, TeamLogoPosition[i].anchoredPosition.y + yOffset);
                }
                    
            }
            else if (PlayerPrefs.GetString("IPL_Team_" + (i + 1)) == "DD")
            {
                SetTeamLogo(TeamStatsLogo[i], ddLogo);
                if (GameManager._obj.SELECTED_TEAM == "DD")
                {
                    TeamLogoPosition[i].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
                    TeamLogoPosition[i].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
                    yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + xOffset, TeamLogoPosition[i].anchoredPosition.y + yOffset);
                }
                    
            }
            else if (PlayerPrefs.GetString("IPL_Team_" + (i + 1)) == "RPS")
            {
                SetTeamLogo(TeamStatsLogo[i], rpsLogo);
                if (GameManager._obj.SELECTED_TEAM == "RPS")
                {
                    TeamLogoPosition[i].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
                    TeamLogoPosition[i].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
                    yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + xOffset, TeamLogoPosition[i].anchoredPosition.y + yOffset);
                }
                    
            }
            else if (PlayerPrefs.GetString("IPL_Team_" + (i + 1)) == "RCB")
            {
                SetTeamLogo(TeamStatsLogo[i], rcbLogo);
                if (GameManager._obj.SELECTED_TEAM == "RCB")
                {
                    TeamLogoPosition[i].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
                    TeamLogoPosition[i].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
                    yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + xOffset, TeamLogoPosition[i].anchoredPosition.y + yOffset);
                }
                    
            }
            else if (PlayerPrefs.GetString("IPL_Team_" + (i + 1)) == "SRH")
            {
                SetTeamLogo(TeamStatsLogo[i], srhLogo);
                if (GameManager._obj.SELECTED_TEAM == "SRH")
                {
                    TeamLogoPosition[i].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
                    TeamLogoPosition[i].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
                    yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + xOffset, TeamLogoPosition[i].anchoredPosition.y + yOffset);
                }
                    
            }
            else if (PlayerPrefs.GetString("IPL_Team_" + (i + 1)) == "KXIP")
            {
                SetTeamLogo(TeamStatsLogo[i], kxipLogo);
                if (GameManager._obj.SELECTED_TEAM == "KXIP")
                {
                    TeamLogoPosition[i].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
                    TeamLogoPosition[i].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
                    yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + xOffset, TeamLogoPosition[i].anchoredPosition.y + yOffset);
                }
                    
            }
            else if (PlayerPrefs.GetString("IPL_Team_" + (i + 1)) == "KKR")
            {
                SetTeamLogo(TeamStatsLogo[i], kkrLogo);
                if (GameManager._obj.SELECTED_TEAM == "KKR")
                {
                    // Final branch; after the loop the popup sits on whichever row held the
                    // selected team, or stays where the scene placed it if none matched.
                    TeamLogoPosition[i].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
                    TeamLogoPosition[i].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
                    yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + xOffset, TeamLogoPosition[i].anchoredPosition.y + yOffset);
                }
                    
            }

        }

    }
}
