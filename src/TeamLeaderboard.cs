/*
 * Shows a leaderboard of team scores, but only in the "CWC" mode. It posts the player's
 * accumulated score for the selected team to a server and then draws the returned rows. On a
 * failed request, or with no internet, it draws the last rows stored in PlayerPrefs instead.
 * PlayerPrefs keeps the shared state: Score_n and Team_n for each row, TOTAL_SCORE_STATS, and
 * SAVED_SCORE, which holds points not yet delivered. Every row is drawn into parallel UI lists
 * indexed by row position. The slot for the player's own team is highlighted, and the score popup
 * is moved next to it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using UnityEngine.UI;

public class TeamLeaderboard : MonoBehaviour {

	public string url;
	/// <summary>
	/// Logo images, one per leaderboard slot, indexed the same way as TeamNameText and
	/// TeamLogoPosition.
	/// </summary>
	public List<Image> TeamStatsLogo;
	/// <summary>
	/// Despite the name, each entry shows the slot's score text, not a team name. It needs at least
	/// 14 entries, because OfflineScore writes slots 0–13.
	/// </summary>
	public List<Text> TeamNameText;
	/// <summary>
	/// Filled in response order by PostScore, so index i is also the UI slot i. Start creates both
	/// lists before the coroutine runs.
	/// </summary>
	private List<int> TeamScore;
	private List<string> TeamName;
	private List<float> percentScore;
	/// <summary>
	/// Default codes written to Team_1..Team_14 on first run, so their order is the initial slot
	/// order. The logo checks compare stored and server names against these same strings.
	/// </summary>
	private List<string> OfflineTeamName = new List<string>(){"IND","AUS","PAK","SA","WI","SL","ENG","NZ","BAN","IRE","ZIM","AFG","SCO","UAE"};
	/// <summary>
	/// Slot containers. Child 0 of each must carry an Image (swapped for the highlight) and child 4
	/// a Text (turned black) for the selected team's slot.
	/// </summary>
	public List<RectTransform> TeamLogoPosition;
	/// <summary>
	/// Horizontal distance from the highlighted slot's anchored position to the popup.
	/// </summary>
	private float xOffset = 127.5f;
	private List<int> xPos = new List<int>(){-245,-85,85,245};
	private List<int> yPos = new List<int>(){6,-153};
	public RectTransform yourScorePopup;
	public Text yourScore;
	public Sprite yourScoreHighlight;
	public Sprite indLogo;
	public Sprite ausLogo;
	public Sprite pakLogo;
	public Sprite saLogo;
	public Sprite wiLogo;
	public Sprite slLogo;
	public Sprite engLogo;
	public Sprite nzLogo;
	public Sprite banLogo;
	public Sprite ireLogo;
	public Sprite zimLogo;
	public Sprite afgLogo;
	public Sprite scoLogo;
	public Sprite uaeLogo;
	/// <summary>
	/// Zero, so the popup sits at the same height as the highlighted slot.
	/// </summary>
	private float yOffset = 0f;
	/// <summary>
	/// Increase team member count/Team for each seasons and update here
	/// </summary>
	private int TOTAL_SCORE =14;

	void Start ()
	{
		// Outside the "CWC" mode nothing is seeded, shown or sent.
		if (GameManager._obj.SelectedMode != "CWC")
			return;
		// PlayerPrefs.GetInt returns 0 for a missing key, so this seeding runs once per install,
		// until INIT is set.
		if (PlayerPrefs.GetInt ("INIT") == 0) {
			PlayerPrefs.SetInt ("INIT", 1);
			// Seeds 14 rows with score 1 each, which is why TOTAL_SCORE_STATS is seeded as 14.
			for (int i = 0; i < 14; i++) {
				PlayerPrefs.SetInt("Score_"+(i+1),1);
				PlayerPrefs.SetString("Team_"+(i+1),OfflineTeamName[i]);
			}
			PlayerPrefs.SetInt("TOTAL_SCORE_STATS",14);
		}
		// "##,###" prints 12345 as "12,345" where the culture groups with commas, but prints 0 as
		// an empty string, hence the next check.
		yourScore.text = GameManager._obj.GAME_SCORE.ToString("##,###");
		if(GameManager._obj.GAME_SCORE == 0)
			yourScore.text = "0";
		// Must exist before PostScore adds server rows to them.
		TeamScore = new List<int>();
		TeamName = new List<string>();
		if (ThirdParties.i.IsInternetAvailable ()) {
			// Sends the points still held back from earlier failed or offline sessions plus this
			// game's points. SAVED_SCORE is cleared only when the post succeeds.
			int score = PlayerPrefs.GetInt ("SAVED_SCORE") + GameManager._obj.GAME_SCORE;
			UpdateScoreToServer (score, GameManager._obj.SELECTED_TEAM);
		} else {
			// The stored rows are drawn before SAVED_SCORE grows, so this game's points are kept
			// for the next online post rather than shown now.
			OfflineScore ();
			int score = PlayerPrefs.GetInt ("SAVED_SCORE") + GameManager._obj.GAME_SCORE;
			PlayerPrefs.SetInt ("SAVED_SCORE", score);
		}

	}

	/// <summary>
	/// Public entry point; the request runs as a coroutine so Start returns at once.
	/// </summary>
	public void UpdateScoreToServer (int score, string team)
	{
		StartCoroutine (PostScore (score, team));
	}

	/// <summary>
	/// Posts {action:"send", score, team} and expects a JSON array of objects with "Team" and
	/// "Score". The array order becomes the slot order on screen.
	/// </summary>
	IEnumerator PostScore (int score, string team)
	{
		JSONObject form = new JSONObject ();
		form.AddField ("action", "send");
		form.AddField ("score", score);
		form.AddField ("team", team);
		// Supplying a body makes WWW send a POST; the JSON text is encoded as ASCII bytes.
		WWW request = new WWW (this.url, System.Text.Encoding.ASCII.GetBytes (form.ToString ()));
		yield return request;
		// Stops any pending invocation named RequestTimedOut on this behaviour once the request
		// has finished.
		CancelInvoke ("RequestTimedOut");
		// On failure, the same fallback as offline: draw the stored rows and carry this game's
		// points into SAVED_SCORE. For example, SAVED_SCORE 300 and GAME_SCORE 50 leave 350, which
		// the next online Start sends.
		if (request.error != null) {
			OfflineScore ();
			int finalScore = PlayerPrefs.GetInt ("SAVED_SCORE") + GameManager._obj.GAME_SCORE;
			PlayerPrefs.SetInt ("SAVED_SCORE", finalScore);
		} else {
			JSONNode resultObj = JSON.Parse (request.text);
			// The posted total has been delivered, so the backlog is cleared before the rows are
			// stored.
			PlayerPrefs.SetInt ("SAVED_SCORE", 0);
			// Row i overwrites Score_(i+1) and Team_(i+1), so the next offline display shows this
			// response. Rows past the response length keep their older stored values.
			for (int i = 0; i < resultObj.Count; i++) {
				string teamName = resultObj [i] ["Team"].Value;
				int internationalScore = resultObj [i] ["Score"].AsInt;
				PlayerPrefs.SetInt("Score_"+(i+1),internationalScore);
				PlayerPrefs.SetString("Team_"+(i+1),teamName);
				// Running sum seeded at 14. Server scores 100 and 50 give 114 and then 164, and
				// each intermediate sum is stored.
				TOTAL_SCORE  = TOTAL_SCORE + internationalScore;
				PlayerPrefs.SetInt("TOTAL_SCORE_STATS",TOTAL_SCORE);
				TeamScore.Add (internationalScore);
				TeamName.Add (teamName);
			}
			// An empty response leaves every slot as it was in the scene.
			if (TeamScore.Count > 0) {
				for (int i = 0; i < TeamScore.Count; i++) {
					// TeamNameText must have at least as many entries as the response has rows, or
					// indexing fails.
					TeamNameText [i].text = TeamScore[i].ToString("##,###");
			
					// Each known code picks its logo sprite. A name that matches no code leaves
					// that slot's logo unchanged but still shows its score.
					if(TeamName[i] == "IND")
					{
						SetTeamLogo(TeamStatsLogo[i],indLogo);
						if(GameManager._obj.SELECTED_TEAM == "IND")
						{
							// Highlighting applies only when this row's team is the player's
							// selected team. If that team appears in several rows, the popup ends
							// at the last one.
							TeamLogoPosition[i].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
							TeamLogoPosition[i].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
							// The popup lands xOffset right of the slot and yOffset above it. A
							// slot at (-245, 6) puts it at (-117.5, 6).
							yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + xOffset,TeamLogoPosition[i].anchoredPosition.y + yOffset);
						}
					}
					if(TeamName[i] == "AUS")
					{
						SetTeamLogo(TeamStatsLogo[i],ausLogo);
						if(GameManager._obj.SELECTED_TEAM == "AUS")
						{
							TeamLogoPosition[i].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
							TeamLogoPosition[i].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
							yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + xOffset,TeamLogoPosition[i].anchoredPosition.y + yOffset);
						}
					}
					if(TeamName[i] == "PAK")
					{
						SetTeamLogo(TeamStatsLogo[i],pakLogo);
						if(GameManager._obj.SELECTED_TEAM == "PAK")
						{
							TeamLogoPosition[i].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
							TeamLogoPosition[i].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
							yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + xOffset,TeamLogoPosition[i].anchoredPosition.y + yOffset);
						}
					}
					if(TeamName[i] == "SA")
					{
						SetTeamLogo(TeamStatsLogo[i],saLogo);
						if(GameManager._obj.SELECTED_TEAM == "SA")
						{
							TeamLogoPosition[i].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
							TeamLogoPosition[i].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
							yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + xOffset,TeamLogoPosition[i].anchoredPosition.y + yOffset);
						}
					}
					if(TeamName[i] == "WI")
					{
						SetTeamLogo(TeamStatsLogo[i],wiLogo);
						if(GameManager._obj.SELECTED_TEAM == "WI")
						{
							TeamLogoPosition[i].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
							TeamLogoPosition[i].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
							yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + xOffset,TeamLogoPosition[i].anchoredPosition.y + yOffset);
						}
					}
					if(TeamName[i] == "SL")
					{
						SetTeamLogo(TeamStatsLogo[i],slLogo);
						if(GameManager._obj.SELECTED_TEAM == "SL")
						{
							TeamLogoPosition[i].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
							TeamLogoPosition[i].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
							yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + xOffset,TeamLogoPosition[i].anchoredPosition.y + yOffset);
						}
					}
					if(TeamName[i] == "ENG")
					{
						SetTeamLogo(TeamStatsLogo[i],engLogo);
						if(GameManager._obj.SELECTED_TEAM == "ENG")
						{
							TeamLogoPosition[i].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
							TeamLogoPosition[i].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
							yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + xOffset,TeamLogoPosition[i].anchoredPosition.y + yOffset);
						}
					}
					if(TeamName[i] == "NZ")
					{
						SetTeamLogo(TeamStatsLogo[i],nzLogo);
						if(GameManager._obj.SELECTED_TEAM == "NZ")
						{
							TeamLogoPosition[i].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
							TeamLogoPosition[i].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
							yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + xOffset,TeamLogoPosition[i].anchoredPosition.y + yOffset);
						}
					}
					if(TeamName[i] == "BAN")
					{
						SetTeamLogo(TeamStatsLogo[i],banLogo);
						if(GameManager._obj.SELECTED_TEAM == "BAN")
						{
							TeamLogoPosition[i].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
							TeamLogoPosition[i].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
							yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + xOffset,TeamLogoPosition[i].anchoredPosition.y + yOffset);
						}
					}
					if(TeamName[i] == "IRE")
					{
						SetTeamLogo(TeamStatsLogo[i],ireLogo);
						if(GameManager._obj.SELECTED_TEAM == "IRE")
						{
							TeamLogoPosition[i].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
							TeamLogoPosition[i].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
							yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + xOffset,TeamLogoPosition[i].anchoredPosition.y + yOffset);
						}
					}
					if(TeamName[i] == "ZIM")
					{
						SetTeamLogo(TeamStatsLogo[i],zimLogo);
						if(GameManager._obj.SELECTED_TEAM == "ZIM")
						{
							TeamLogoPosition[i].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
							TeamLogoPosition[i].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
							yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + xOffset,TeamLogoPosition[i].anchoredPosition.y + yOffset);
						}
					}
					if(TeamName[i] == "AFG")
					{
						SetTeamLogo(TeamStatsLogo[i],afgLogo);
						if(GameManager._obj.SELECTED_TEAM == "AFG")
						{
							TeamLogoPosition[i].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
							TeamLogoPosition[i].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
							yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + xOffset,TeamLogoPosition[i].anchoredPosition.y + yOffset);
						}
					}
					if(TeamName[i] == "SCO")
					{
						SetTeamLogo(TeamStatsLogo[i],scoLogo);
						if(GameManager._obj.SELECTED_TEAM == "SCO")
						{
							TeamLogoPosition[i].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
							TeamLogoPosition[i].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
							yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + xOffset,TeamLogoPosition[i].anchoredPosition.y + yOffset);
						}
					}
					if(TeamName[i] == "UAE")
					{
						SetTeamLogo(TeamStatsLogo[i],uaeLogo);
						if(GameManager._obj.SELECTED_TEAM == "UAE")
						{
							TeamLogoPosition[i].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
							TeamLogoPosition[i].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
							yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + xOffset,TeamLogoPosition[i].anchoredPosition.y + yOffset);
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Builds a new Sprite that spans the source sprite's entire texture with a centred pivot, and
	/// assigns it to the slot. Each call allocates a fresh Sprite.
	/// </summary>
	void SetTeamLogo (Image teamLogo, Sprite sprt)
	{
		Texture2D tex = sprt.texture;
		Sprite sprite = Sprite.Create(tex, new Rect(0,0,tex.width,tex.height), new Vector2(0.5f,0.5f));
		teamLogo.sprite = sprite;
	}

	/// <summary>
	/// Draws the stored Score_n and Team_n rows into the 14 slots, using the same logo and
	/// highlight rules as a server response. The online path is independent of it.
	/// </summary>
	void OfflineScore ()
	{
		// Always 14 slots, so every UI list must hold at least 14 entries.
		for (int counter = 0; counter < 14; counter++) {
			// A missing Score_n key reads as 0 and, through "##,###", shows as an empty string.
			TeamNameText [counter].text = PlayerPrefs.GetInt("Score_"+(counter+1)).ToString("##,###");
			
			// A missing Team_n key reads as an empty string, matches no code, and leaves that
			// slot's logo as it was.
			if (PlayerPrefs.GetString("Team_"+(counter+1)) == "IND") {
				SetTeamLogo (TeamStatsLogo [counter], indLogo);
				if (GameManager._obj.SELECTED_TEAM == "IND") {
					TeamLogoPosition[counter].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
					TeamLogoPosition[counter].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
					yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[counter].anchoredPosition.x + xOffset,TeamLogoPosition[counter].anchoredPosition.y + yOffset);
				}
			}
			else if (PlayerPrefs.GetString("Team_"+(counter+1)) == "AUS") {
				SetTeamLogo (TeamStatsLogo [counter], ausLogo);
				if (GameManager._obj.SELECTED_TEAM == "AUS") {
					TeamLogoPosition[counter].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
					TeamLogoPosition[counter].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
					yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[counter].anchoredPosition.x + xOffset,TeamLogoPosition[counter].anchoredPosition.y + yOffset);
				}
			}
			else if (PlayerPrefs.GetString("Team_"+(counter+1)) == "PAK") {
				SetTeamLogo (TeamStatsLogo [counter], pakLogo);
				if (GameManager._obj.SELECTED_TEAM == "PAK") {
					TeamLogoPosition[counter].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
					TeamLogoPosition[counter].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
					yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[counter].anchoredPosition.x + xOffset,TeamLogoPosition[counter].anchoredPosition.y + yOffset);
				}
			}
			else if (PlayerPrefs.GetString("Team_"+(counter+1)) == "SA") {
				SetTeamLogo (TeamStatsLogo [counter], saLogo);
				if (GameManager._obj.SELECTED_TEAM == "SA") {
					TeamLogoPosition[counter].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
					TeamLogoPosition[counter].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
					yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[counter].anchoredPosition.x + xOffset,TeamLogoPosition[counter].anchoredPosition.y + yOffset);
				}
			}
			else if (PlayerPrefs.GetString("Team_"+(counter+1)) == "WI") {
				SetTeamLogo (TeamStatsLogo [counter], wiLogo);
				if (GameManager._obj.SELECTED_TEAM == "WI") {
					TeamLogoPosition[counter].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
					TeamLogoPosition[counter].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
					yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[counter].anchoredPosition.x + xOffset,TeamLogoPosition[counter].anchoredPosition.y + yOffset);
				}
			}
			else if (PlayerPrefs.GetString("Team_"+(counter+1)) == "SL") {
				SetTeamLogo (TeamStatsLogo [counter], slLogo);
				if (GameManager._obj.SELECTED_TEAM == "SL") {
					TeamLogoPosition[counter].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
					TeamLogoPosition[counter].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
					yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[counter].anchoredPosition.x + xOffset,TeamLogoPosition[counter].anchoredPosition.y + yOffset);
				}
			}
			else if (PlayerPrefs.GetString("Team_"+(counter+1)) == "ENG") {
				SetTeamLogo (TeamStatsLogo [counter], engLogo);
				if (GameManager._obj.SELECTED_TEAM == "ENG") {
					TeamLogoPosition[counter].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
					TeamLogoPosition[counter].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
					yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[counter].anchoredPosition.x + xOffset,TeamLogoPosition[counter].anchoredPosition.y + yOffset);
				}
			}
			else if (PlayerPrefs.GetString("Team_"+(counter+1)) == "NZ") {
				SetTeamLogo (TeamStatsLogo [counter], nzLogo);
				if (GameManager._obj.SELECTED_TEAM == "NZ") {
					TeamLogoPosition[counter].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
					TeamLogoPosition[counter].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
					yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[counter].anchoredPosition.x + xOffset,TeamLogoPosition[counter].anchoredPosition.y + yOffset);
				}
			}
			else if (PlayerPrefs.GetString("Team_"+(counter+1)) == "BAN") {
				SetTeamLogo (TeamStatsLogo [counter], banLogo);
				if (GameManager._obj.SELECTED_TEAM == "BAN") {
					TeamLogoPosition[counter].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
					TeamLogoPosition[counter].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
					yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[counter].anchoredPosition.x + xOffset,TeamLogoPosition[counter].anchoredPosition.y + yOffset);
				}
			}
			else if (PlayerPrefs.GetString("Team_"+(counter+1)) == "IRE") {
				SetTeamLogo (TeamStatsLogo [counter], ireLogo);
				if (GameManager._obj.SELECTED_TEAM == "IRE") {
					TeamLogoPosition[counter].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
					TeamLogoPosition[counter].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
					yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[counter].anchoredPosition.x + xOffset,TeamLogoPosition[counter].anchoredPosition.y + yOffset);
				}
			}
			else if (PlayerPrefs.GetString("Team_"+(counter+1)) == "ZIM") {
				SetTeamLogo (TeamStatsLogo [counter], zimLogo);
				if (GameManager._obj.SELECTED_TEAM == "ZIM") {
					TeamLogoPosition[counter].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
					TeamLogoPosition[counter].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
					yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[counter].anchoredPosition.x + xOffset,TeamLogoPosition[counter].anchoredPosition.y + yOffset);
				}
			}
			else if (PlayerPrefs.GetString("Team_"+(counter+1)) == "AFG") {
				SetTeamLogo (TeamStatsLogo [counter], afgLogo);
				if (GameManager._obj.SELECTED_TEAM == "AFG") {
					TeamLogoPosition[counter].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
					TeamLogoPosition[counter].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
					yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[counter].anchoredPosition.x + xOffset,TeamLogoPosition[counter].anchoredPosition.y + yOffset);
				}
			}
			else if (PlayerPrefs.GetString("Team_"+(counter+1)) == "SCO") {
				SetTeamLogo (TeamStatsLogo [counter], scoLogo);
				if (GameManager._obj.SELECTED_TEAM == "SCO") {
					TeamLogoPosition[counter].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
					TeamLogoPosition[counter].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
					yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[counter].anchoredPosition.x + xOffset,TeamLogoPosition[counter].anchoredPosition.y + yOffset);
				}
			}
			else if (PlayerPrefs.GetString("Team_"+(counter+1)) == "UAE") {
				SetTeamLogo (TeamStatsLogo [counter], uaeLogo);
				if (GameManager._obj.SELECTED_TEAM == "UAE") {
					TeamLogoPosition[counter].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = yourScoreHighlight;
					TeamLogoPosition[counter].gameObject.transform.GetChild(4).GetComponent<Text>().color = Color.black;
					yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[counter].anchoredPosition.x + xOffset,TeamLogoPosition[counter].anchoredPosition.y + yOffset);
				}
			}
		}
	}
}
