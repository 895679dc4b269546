/*
 * Handles the game's UI buttons: tapping one loads a scene, records a mode or team choice, pauses
 * or resumes play, picks a profile picture, shares a screenshot or opens a store page. Choices go
 * into the GameManager._obj singleton (SelectedMode, SELECTED_TEAM, WICKETS_SELECTED,
 * CURRENT_SCREEN) so the next scene can read them. Pause, resume and game-over taps are sent to
 * the player controller that matches SelectedMode. The picture screens slide sideways through
 * GameManager tweens, and the chosen picture source is kept in the PlayerPrefs key
 * PictureSelectedFrom. Online actions first check ThirdParties.i.IsInternetAvailable and show a
 * toast when it fails.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System;
using System.IO;

public class ButtonHandler : MonoBehaviour
{
	/// <summary>
	/// Static handle set in Start. CameraScript and the tween callbacks reach this instance through
	/// it, so until Start runs in the current scene it holds whatever was set before.
	/// </summary>
	public static ButtonHandler _obj;
	public RectTransform _rect;

	/// <summary>
	/// Only read in SelectTeam, where a false value lets each call load MatchSelection.
	/// </summary>
	bool b_IsTeamSelected;
	/// <summary>
	/// Set by the first PlayGame call, so later taps on the same instance don't start a second
	/// scene load.
	/// </summary>
	bool b_isWicketsSelected;
	public GameObject SelectTeamText;
	public GameObject SelectMatchText;
	string TeamSelected;

	public bool b_isSettingsOn;
	public GameObject EnterName;
	public GameObject EditButn;
	public GameObject WelcomeText;
	public GameObject SettingScreen;
	public GameObject SelectPictureScreen;
	public GameObject ExitPopUp;

	// Use this for initialization
	void Start ()
	{
		_obj = this;
	}

	public void SoundOnOff ()
	{
		SoundManager._obj.soundOnOff ();
	}

	public void PlayBtn ()
	{
		// The screen name is recorded before loading the scene of the same name.
		GameManager._obj.CURRENT_SCREEN = "ModeSelection";
		SceneManager.LoadScene ("ModeSelection");
	}

	public void ModeSelectionFromGamePlay ()
	{
		// Whatever is playing is stopped and the intro music restarted before PlayBtn returns to
		// mode selection.
		SoundManager._obj.StopAllSounds ();
		SoundManager._obj.PlayIntroMusic ();
		PlayBtn ();
	}
	
	public void OnIPLSelected ()
	{
		// IPL and CWC only set the mode and open team selection. PlayGame loads the match scene
		// later, once a team and a wicket count have been chosen.
		GameManager._obj.SelectedMode = "IPL";
		GameManager._obj.CURRENT_SCREEN = "IPLTeamSelection";
		SceneManager.LoadScene ("IPLTeamSelection");
	}
	public void OnCWCSelected ()
	{
		GameManager._obj.SelectedMode = "CWC";
		GameManager._obj.CURRENT_SCREEN = "CWCTeamSelection";
		SceneManager.LoadScene ("CWCTeamSelection");
	}
	public void OnChallengeSelected ()
	{
		SoundManager._obj.StopAllSounds ();
		// The challenge target is computed by GameManager before the scene loads, with a preloader
		// shown meanwhile. Knockout and practice below skip this step and leave CURRENT_SCREEN
		// unchanged.
		GameManager._obj.ShowPreloader ("Please Wait", "Calculating Match Target...");
		GameManager._obj.SetTarget_ChallengeMode ();
		GameManager._obj.SelectedMode = "CHALLENGE";
		GameManager._obj.CURRENT_SCREEN = "ChallengeModePlay";
		SceneManager.LoadScene ("ChallengeModePlay");
	}
	public void OnKnockoutSelected ()
	{
		SoundManager._obj.StopAllSounds ();
		GameManager._obj.ShowPreloader ("Please Wait", "Knockout Match is Loading...");
		GameManager._obj.SelectedMode = "KNOCKOUT";
		SceneManager.LoadScene ("KnockoutModePlay");
	}

	public void OnPracticeSelected ()
	{
		SoundManager._obj.StopAllSounds ();
		GameManager._obj.ShowPreloader ("Please Wait", "Practice Match is Loading...");
		GameManager._obj.SelectedMode = "PRACTICE";
		SceneManager.LoadScene ("PracticeModePlay");
	}

	public void CupSelectionBack ()
	{
		SceneManager.LoadScene ("ModeSelection");
	}

	public void OnChallengePlay ()
	{
		PlayerControllerChallenge._obj.PlayChallenge();
	}

	public void MatchFinishOK ()
	{
		PlayerControllerChallenge._obj.ShowGameOver ();
	}

	public void OnInstructionContinue ()
	{
		// Only knockout and practice route their instruction panel here; in other modes the tap
		// does nothing.
		if (GameManager._obj.SelectedMode == "KNOCKOUT") {
			PlayerControllerKnockout._obj.HideInstruction ();
		} else if (GameManager._obj.SelectedMode == "PRACTICE") {
			PlayerControllerPractice._obj.HideInstruction ();
		}
	}

	public void EditName ()
	{
		// Edit mode shows the name panel with its back and avatar buttons and moves it to anchored
		// position (0,0). HideEditName undoes this by parking the panel at (10000,10000), far off
		// screen.
		GameManager._obj.b_editName = true;
		EnterName.SetActive (true);
		EnterName.transform.FindChild ("backBtn").gameObject.SetActive (true);
		EnterName.transform.FindChild ("changeAvatar").gameObject.SetActive (true);
		EnterName.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2 (0f,0f);
		EditButn.SetActive (false);
		WelcomeText.SetActive (false);
	}
	public void HideEditName ()
	{
		GameManager._obj.b_editName = false;
		EnterName.SetActive (false);
		EnterName.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2 (10000f,10000f);
		EditButn.SetActive (true);
		WelcomeText.SetActive (true);
	}

	public void SelectTeam (string team)
	{
		TeamSelected = team;
		// The team string is stored as SELECTED_TEAM, and PlayGame later passes it to
		// SceneManager.LoadScene, so each team button must send the exact name of a match scene.
		GameManager._obj.SELECTED_TEAM = team;
		if (!b_IsTeamSelected) {
			GameManager._obj.CURRENT_SCREEN = "MatchSelection";
			SceneManager.LoadScene ("MatchSelection");
		}
	}

	public void Deactive_TeamSelection ()
	{
		SelectTeamText.SetActive (false);
	}

	public void OnDailySpin ()
	{
		DailyRewards._obj.ShowDailyRewards ();
	}

	public void OnDailyRewardsBack ()
	{
		DailyRewards._obj.HideDailyRewards ();
	}


	public void PlayGame (int wickets)
	{
		SoundManager._obj.StopAllSounds ();
		// Only IPL and CWC get a preloader message; other modes show none here. Sounds are stopped
		// on every call, even after the guard below has closed.
		if (GameManager._obj.SelectedMode == "IPL") {
			GameManager._obj.ShowPreloader ("Please Wait", "IPL Match is Loading...");
		} else if (GameManager._obj.SelectedMode == "CWC") {
			GameManager._obj.ShowPreloader ("Please Wait", "Match is Loading...");
		}
		SoundManager._obj.StopIntroMusic ();
		// The first call logs an analytics event naming the team and the wicket count, stores the
		// count and loads the team's scene. Later calls on this instance skip all of that.
		if (!b_isWicketsSelected) {
			ThirdParties.i.FlurryGALogEvent ("Team " + GameManager._obj.SELECTED_TEAM+ " with "+wickets+" Wickets");
			b_isWicketsSelected = true;
			GameManager._obj.WICKETS_SELECTED = wickets;			
			SceneManager.LoadScene (GameManager._obj.SELECTED_TEAM);
		}
	}


	/// <summary>
	/// Resets the game.
	/// </summary>
	public void ResetGame ()
	{
		// Time.timeScale, AudioListener.pause and the pause flag are global and outlive a scene
		// load, so they are reset before the active scene reloads. Without this, a restart from
		// the pause menu would come back frozen and muted.
		Time.timeScale = 1;
		AudioListener.pause = false;
		SoundManager._obj.StopAllSounds ();
		GameManager._obj.b_isGamePaused = false;
		SceneManager.LoadScene (SceneManager.GetActiveScene().name);
	}

	public void Replay ()
	{
		ThirdParties.i.FlurryGALogEvent ("Replay with team " + GameManager._obj.SELECTED_TEAM);
		// IPL and CWC go back to team selection so a new team can be picked. The other modes rerun
		// their start handlers, which load the match directly. An unrecognised mode does nothing.
		if (GameManager._obj.SelectedMode == "IPL") {
			SceneManager.LoadScene ("IPLTeamSelection");
		} else if (GameManager._obj.SelectedMode == "CWC") {
			SceneManager.LoadScene ("CWCTeamSelection");
		} else if (GameManager._obj.SelectedMode == "CHALLENGE") {
			OnChallengeSelected ();
		} else if (GameManager._obj.SelectedMode == "KNOCKOUT") {
			OnKnockoutSelected ();
		} else if (GameManager._obj.SelectedMode == "PRACTICE") {
			OnPracticeSelected ();
		}
	}

	public void PauseGame ()
	{
		// Pause is skipped once the matching controller reports game over, except in practice,
		// where no game-over check is made.
		if (GameManager._obj.SelectedMode == "CWC" || GameManager._obj.SelectedMode == "IPL") {
			if (!PlayerController._obj.b_IsGameOver) {
				PlayerController._obj.PauseGame ();
			}
		} else if (GameManager._obj.SelectedMode == "CHALLENGE") {
			if (!PlayerControllerChallenge._obj.b_IsGameOver) {
				PlayerControllerChallenge._obj.PauseGame ();
			}
		} else if (GameManager._obj.SelectedMode == "KNOCKOUT") {
			if (!PlayerControllerKnockout._obj.b_IsGameOver) {
				PlayerControllerKnockout._obj.PauseGame ();
			}
		} else if (GameManager._obj.SelectedMode == "PRACTICE") {
				PlayerControllerPractice._obj.PauseGame ();
		}

	}

	public void ResumeGame ()
	{
		// The time scale and the shared pause flag are restored for every mode, including
		// unrecognised ones, before the controller's own ResumeGame runs.
		Time.timeScale = 1;
		GameManager._obj.b_isGamePaused = false;
		if (GameManager._obj.SelectedMode == "CWC" || GameManager._obj.SelectedMode == "IPL") {
			PlayerController._obj.ResumeGame ();
		} else if (GameManager._obj.SelectedMode == "CHALLENGE") {
			PlayerControllerChallenge._obj.ResumeGame ();
		} else if (GameManager._obj.SelectedMode == "KNOCKOUT") {
			PlayerControllerKnockout._obj.ResumeGame ();
		} else if (GameManager._obj.SelectedMode == "PRACTICE") {
				PlayerControllerPractice._obj.ResumeGame ();
		}
	}

	/// <summary>
	/// Called when [skip clicked].
	/// </summary>
	public void OnSkipClicked ()
	{
		// The save-me flag is cleared before GameOverScene loads.
		GameManager._obj.b_isSaveMeScreen = false;
		SoundManager._obj.StopAllSounds ();
		SceneManager.LoadScene ("GameOverScene");
	}

	public void ShowAvatarScreen ()
	{
		SoundManager._obj.PlaySwooshSound ();
		GameManager._obj.b_isAvatarScreenOn = true;
		AvatarScript._obj.HighlightSelectedAvatar ();
	}

	public void PictureScreenChildBack (string currentChildScreen)
	{
		// Each case returns SelectOption to x 0 and slides the named child to x 1200. When that
		// tween ends, GameManager calls HidePictureScreenChild on _obj by name, which deactivates
		// all three children. An unknown name does nothing.
		switch (currentChildScreen) {
		case "AVATAR":
			SoundManager._obj.PlaySwooshSound ();
			GameManager._obj.UI_TweenX (SelectPictureScreen.transform.FindChild ("SelectOption").gameObject, 0f, 0.25f);
			GameManager._obj.UI_TweenXCallback (SelectPictureScreen.transform.FindChild ("AvatarSelect").gameObject, 1200f, 0.25f, _obj, "HidePictureScreenChild");
			break;
		case "GALLERY":
			SoundManager._obj.PlaySwooshSound ();
			GameManager._obj.UI_TweenX (SelectPictureScreen.transform.FindChild ("SelectOption").gameObject, 0f, 0.25f);
			GameManager._obj.UI_TweenXCallback (SelectPictureScreen.transform.FindChild ("GallerySelect").gameObject, 1200f, 0.25f, _obj, "HidePictureScreenChild");
			break;
		case "CAMERA":
			SoundManager._obj.PlaySwooshSound ();
			GameManager._obj.UI_TweenX (SelectPictureScreen.transform.FindChild ("SelectOption").gameObject, 0f, 0.25f);
			GameManager._obj.UI_TweenXCallback (SelectPictureScreen.transform.FindChild ("CameraSelect").gameObject, 1200f, 0.25f, _obj, "HidePictureScreenChild");
			break;
		}
	}

	public void PictureScreenBack ()
	{
		// Slides the whole picture screen out to x -3600 and marks the selector as not shown.
		GameManager._obj.p_isSelectPictureScreenOn = false;
		GameManager._obj.UI_TweenX (SelectPictureScreen, -3600f, 0.25f);
	}

	public void PictureFinalised (string PictureOptSelected)
	{
		SoundManager._obj.PlaySwooshSound ();
		HidePictureScreenChild ();
		GameManager._obj.p_isSelectPictureScreenOn = false;
		// The source is stored before anything else reads it, so ShowImage later knows which
		// script should display the picture.
		PlayerPrefs.SetString ("PictureSelectedFrom", PictureOptSelected);
		GameManager._obj.UI_TweenX (SelectPictureScreen, -3600f, 0.25f);

		string PictureSelectedFrom = PlayerPrefs.GetString ("PictureSelectedFrom");
		switch (PictureSelectedFrom) {
		case "AVATAR":
			break;
		case "GALLERY":
			break;
		case "CAMERA":
			break;
		}

		// GetInt returns 0 for a missing key, so this branch runs once for a new user. Setting 1
		// stops later calls from repeating TweenIn and makes ShowSelectPicture show its second
		// child.
		if (PlayerPrefs.GetInt ("IS_USER_FIRST_TIME") == 0) {
			PlayerPrefs.SetInt ("IS_USER_FIRST_TIME", 1);
			TweenButtons._obj.TweenIn ();
		}
	}

	public void AvatarScreenBack ()
	{
		SoundManager._obj.PlaySwooshSound ();
		// Same steps as the AVATAR case of PictureScreenChildBack; GalleryScreenBack and
		// CameraScreenBack match the other two cases.
		GameManager._obj.UI_TweenX (SelectPictureScreen.transform.FindChild ("SelectOption").gameObject, 0f, 0.25f);
		GameManager._obj.UI_TweenXCallback (SelectPictureScreen.transform.FindChild ("AvatarSelect").gameObject, 1200f, 0.25f, _obj, "HidePictureScreenChild");
	}

	public void GalleryScreenBack ()
	{
		SoundManager._obj.PlaySwooshSound ();
		GameManager._obj.UI_TweenX (SelectPictureScreen.transform.FindChild ("SelectOption").gameObject, 0f, 0.25f);
		GameManager._obj.UI_TweenXCallback (SelectPictureScreen.transform.FindChild ("GallerySelect").gameObject, 1200f, 0.25f, _obj, "HidePictureScreenChild");
	}

	public void CameraScreenBack ()
	{
		SoundManager._obj.PlaySwooshSound ();
		GameManager._obj.UI_TweenX (SelectPictureScreen.transform.FindChild ("SelectOption").gameObject, 0f, 0.25f);
		GameManager._obj.UI_TweenXCallback (SelectPictureScreen.transform.FindChild ("CameraSelect").gameObject, 1200f, 0.25f, _obj, "HidePictureScreenChild");
	}

	public void AvatarSelected ()
	{
		AvatarScript._obj.SetAvatar ();
		// After any picture source is applied, the daily-reward date check runs.
		CheckForDailyRewards ();
	}

	public void GalleryImageSelected ()
	{
		GalleryScript._obj.SetGalleryImage ();
		CheckForDailyRewards ();
	}

	public void CameraImageSelected ()
	{
		CameraScript._obj.SetCameraImage ();
		CheckForDailyRewards ();
	}

	void CheckForDailyRewards ()
	{
		DailyRewards._obj.CheckDateCalculation ();
	}

	public void DailyRewardCollected ()
	{
		DailyRewards._obj.CollectReward ();
	}

	/// <summary>
	/// Rotates the image left.
	/// </summary>
	public void RotateImageLeft ()
	{
		// The parent of the tapped button shows whether it sits in GallerySelect or CameraSelect,
		// which decides which preview is refreshed.
		var parentOfCurrentObject = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.gameObject.transform.parent.gameObject;
		// The texture held before rotation is kept so it can be destroyed once the rotated result
		// is stored. CreateSmoothImage then swaps the texture once more.
		Texture2D picked = GameManager._obj._imageTexture;
		GameManager._obj._imageTexture = GameManager._obj.RotateTexture (GameManager._obj._imageTexture, "Left");
		Destroy (picked);
		CreateSmoothImage ();
		if (parentOfCurrentObject.name == "GallerySelect") {
			GalleryScript._obj.PreviewImage ();
		} else if (parentOfCurrentObject.name == "CameraSelect") {
			CameraScript._obj.PreviewImage ();
		}
	}

	/// <summary>
	/// Rotates the image right.
	/// </summary>
	public void RotateImageRight ()
	{
		// Same as RotateImageLeft with the "Right" direction.
		var parentOfCurrentObject = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.gameObject.transform.parent.gameObject;
		Texture2D picked = GameManager._obj._imageTexture;
		GameManager._obj._imageTexture = GameManager._obj.RotateTexture (GameManager._obj._imageTexture, "Right");
		Destroy (picked);
		CreateSmoothImage ();
		if (parentOfCurrentObject.name == "GallerySelect") {
			GalleryScript._obj.PreviewImage ();
		} else if (parentOfCurrentObject.name == "CameraSelect") {
			CameraScript._obj.PreviewImage ();
		}
	}

	/// <summary>
	/// Resamples _imageTexture into a new texture of the same size and replaces it, destroying the
	/// old one.
	/// </summary>
	void CreateSmoothImage ()
	{
		Texture2D source = GameManager._obj._imageTexture;
		Texture2D result_texture = new Texture2D (source.width, source.height);
		Color[] pix = new Color[result_texture.width * result_texture.height];
 
		float factor = 1.0f;// set your linear value factor
 
		for (int y = 0; y < result_texture.height; y++) {
			for (int x = 0; x < result_texture.width; x++) {
				// Maps each pixel index to a 0..1 coordinate, with the last column landing exactly
				// on 1. For width 5, x = 0,1,2,3,4 gives 0, 0.25, 0.5, 0.75, 1.
				float xf = x * 1.0f / (result_texture.width - 1);
				float yf = y * 1.0f / (result_texture.height - 1);
				// With factor 1, Pow leaves the coordinate unchanged. A factor of 2 would map 0.5
				// to 0.25 and crowd the sampling toward the 0 edge.
				float fx = Mathf.Pow (xf, factor);
				float fy = Mathf.Pow (yf, factor);
				// GetPixelBilinear blends the nearest source pixels at the normalized point. The
				// y*width+x index keeps the row-major order that SetPixels expects.
				pix [y * result_texture.width + x] = source.GetPixelBilinear (fx, fy);
			}
		}
 		
		result_texture.SetPixels (pix);
		result_texture.Apply ();
		GameManager._obj._imageTexture = result_texture;
		Destroy (source);
	}

	public void MainMenu ()
	{
		// Resets the same global pause and audio state as ResetGame, then returns to IntroScene.
		GameManager._obj.ShowPreloader ("Please Wait", "Loading...");
		SoundManager._obj.StopAllSounds ();
		GameManager._obj.b_isGamePaused = false;
		AudioListener.pause = false;
		Time.timeScale = 1;
		SceneManager.LoadScene ("IntroScene");
	}

	public void ShowLeaderboard ()
	{
		if (ThirdParties.i.IsInternetAvailable ())
			ThirdParties.i.LoadLeaderBoard ();
		else
			ThirdParties.i.ShowToastMessage ("Check Your Internet Connection!");
	}
	public void ShowGlobalLeaderboard ()
	{
		if (ThirdParties.i.IsInternetAvailable ()) {
			// Loads the leaderboard for the wicket count chosen in the last PlayGame.
			LeaderboardData._obj.SetWicketWiseLeaderboard (GameManager._obj.WICKETS_SELECTED);
		} else
			ThirdParties.i.ShowToastMessage ("Check Your Internet Connection!");
	}
	public void ShowCareer ()
	{
		if (ThirdParties.i.IsInternetAvailable ()) {
			LeaderboardData._obj.s_GetStatistics();
		} else
			ThirdParties.i.ShowToastMessage ("Check Your Internet Connection!");
	}
	public void ShowGameOver_LB ()
	{
		if (ThirdParties.i.IsInternetAvailable ()) 
			LeaderboardData._obj.ShowLeaderboard ();
		else
			ThirdParties.i.ShowToastMessage ("Check Your Internet Connection!");
	}

	public void ShowAchievements ()
	{
		if (ThirdParties.i.IsInternetAvailable ())
			ThirdParties.i.LoadAchievements ();
		else
			ThirdParties.i.ShowToastMessage ("Check Your Internet Connection!");
	}

	public void KnockOutGameOver ()
	{
		PlayerControllerKnockout._obj.ShowGameOver ();
	}

	public void RateMyApp ()
	{
		if (ThirdParties.i.IsInternetAvailable ()) {
			// Logs the event, then opens the game's store listing.
			ThirdParties.i.FlurryGALogEvent ("Rate This App");
			Application.OpenURL ("market://details?id=com.example.supercricket");
		} else {
			ThirdParties.i.ShowToastMessage ("Check Your Internet Connection!");
		}
	}

	public void ShowMoreGames ()
	{
		if (ThirdParties.i.IsInternetAvailable ()) {
			Application.OpenURL ("market://search?q=pub:Sample+Studio");
			ThirdParties.i.FlurryGALogEvent ("More Games");
		} else {
			ThirdParties.i.ShowToastMessage ("Check Your Internet Connection!");
		}
	}

	#region Sharing
	private IEnumerator saveScreenshotToSDCard (Action<string> completionHandler)
	{
		// Waiting for the end of the frame lets ReadPixels copy the fully rendered screen.
		yield return new WaitForEndOfFrame ();
		Texture2D tex = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, false);
		tex.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0, false);
		// The PNG bytes are encoded before the texture is destroyed. Each share overwrites
		// myImage.png in persistentDataPath, and that path goes to both img_path and
		// completionHandler.
		byte[] bytes = tex.EncodeToPNG ();
		Destroy (tex);
		img_path = Path.Combine (Application.persistentDataPath, "myImage.png");
		System.IO.File.WriteAllBytes (img_path, bytes);
		completionHandler.Invoke (img_path);
	}

	public void AllShare ()
	{
		if (ThirdParties.i.IsInternetAvailable ()) {
			ThirdParties.i.FlurryGALogEvent ("Social Share");
			StartCoroutine (StartSharing ());
		} else {
			ThirdParties.i.ShowToastMessage ("Check Your Internet Connection!");
		}
	}

	IEnumerator StartSharing ()
	{
		// WaitForSeconds runs on scaled time, so while Time.timeScale is 0 the capture waits until
		// time runs again.
		yield return new WaitForSeconds (0.4f);
		StartCoroutine (saveScreenshotToSDCard ((path) => {
			
			// The saved screenshot path is attached to the Android share intent together with the
			// fixed message and titles.
			EtceteraAndroid.shareWithNativeShareIntent ("Be ready to be Amazed.\nInstall this smash hit cricket game and get scoring!\nhttp://supercricket.example", "Super Cricket", "Sharing a screenshot and text...", path);
			return;
		}));
	}

	/// <summary>
	/// Path of the last screenshot written by saveScreenshotToSDCard.
	/// </summary>
	string img_path;
	#endregion
	#region Image Attachments
	public void ShowSelectPicture ()
	{
		// Returns without action in scenes where no picture screen is assigned.
		if (SelectPictureScreen == null) {
			return;
		}
		// The second child is hidden for first-time users until PictureFinalised sets
		// IS_USER_FIRST_TIME to 1.
		if (PlayerPrefs.GetInt ("IS_USER_FIRST_TIME") == 0) {
			SelectPictureScreen.transform.FindChild ("SelectOption").parent.GetChild (1).gameObject.SetActive (false);
		} else {
			SelectPictureScreen.transform.FindChild ("SelectOption").parent.GetChild (1).gameObject.SetActive (true);
		}
		HidePictureScreenChild ();
		// A zero duration snaps SelectOption to x 0, then the whole screen slides in over 0.25 s,
		// so it always opens on the option list.
		GameManager._obj.UI_TweenX (SelectPictureScreen.transform.FindChild ("SelectOption").gameObject, 0f, 0f);
		GameManager._obj.UI_TweenX (SelectPictureScreen, 0f, 0.25f);
	}

	public void HidePictureScreenChild ()
	{
		// Leaves the option list as the active view: the selector flag goes on, and all three
		// child screens and their flags go off. Tween callbacks call this method by its name
		// string.
		GameManager._obj.p_isSelectPictureScreenOn = true;
		SelectPictureScreen.transform.FindChild ("AvatarSelect").transform.gameObject.SetActive (false);
		SelectPictureScreen.transform.FindChild ("GallerySelect").transform.gameObject.SetActive (false);
		SelectPictureScreen.transform.FindChild ("CameraSelect").transform.gameObject.SetActive (false);
		GameManager._obj.p_isAvatarScreenOn = false;
		GameManager._obj.p_isGalleryScreenOn = false;
		GameManager._obj.p_isCameraScreenOn = false;
	}

	public void ShowPictureScreenChild (string childScreen)
	{
		if (SelectPictureScreen == null) {
			return;
		}
		switch (childScreen) {
		case "AVATAR":
			SelectPictureScreen.transform.FindChild ("AvatarSelect").transform.gameObject.SetActive (true);
			break;
		case "GALLERY":
			SelectPictureScreen.transform.FindChild ("GallerySelect").transform.gameObject.SetActive (true);
			break;
		case "CAMERA":
			SelectPictureScreen.transform.FindChild ("CameraSelect").transform.gameObject.SetActive (true);
			break;
		}
		// ShowImage runs after 0.01 s rather than at once. It picks its display from
		// PictureSelectedFrom, not from childScreen, so it shows the last finalised picture.
		Invoke ("ShowImage", 0.01f);
	}

	void ShowImage ()
	{
		switch (PlayerPrefs.GetString ("PictureSelectedFrom")) {

		case "AVATAR":
			AvatarScript._obj.DisplayAvatar ();
			break;
		case "GALLERY":
			GalleryScript._obj.DisplayGalleryImage ();
			break;
		case "CAMERA":
			CameraScript._obj.DisplayCameraImage ();
			break;
		}
	}

	public void AvatarOptionSelected ()
	{

		// SelectOption slides out to x -1200 while the chosen child slides in to x 0. Gallery and
		// camera also open the Android album picker or camera with a file name first; their result
		// isn't handled here.
		GameManager._obj.p_isSelectPictureScreenOn = false;
		GameManager._obj.p_isAvatarScreenOn = true;
		SelectPictureScreen.transform.FindChild ("AvatarSelect").transform.gameObject.SetActive (true);
		GameManager._obj.UI_TweenX (SelectPictureScreen.transform.FindChild ("SelectOption").gameObject, -1200f, 0.25f);
		GameManager._obj.UI_TweenX (SelectPictureScreen.transform.FindChild ("AvatarSelect").gameObject, 0f, 0.25f);
	}

	public void GalleryOptionSelected ()
	{
		GameManager._obj.p_isSelectPictureScreenOn = false;
		GameManager._obj.p_isGalleryScreenOn = true;
		EtceteraAndroid.promptForPictureFromAlbum ("albumImage.jpg");
		SelectPictureScreen.transform.FindChild ("GallerySelect").transform.gameObject.SetActive (true);
		GameManager._obj.UI_TweenX (SelectPictureScreen.transform.FindChild ("SelectOption").gameObject, -1200f, 0.25f);
		GameManager._obj.UI_TweenX (SelectPictureScreen.transform.FindChild ("GallerySelect").gameObject, 0f, 0.25f);
	}

	public void CameraOptionSelected ()
	{
		GameManager._obj.p_isSelectPictureScreenOn = false;
		GameManager._obj.p_isCameraScreenOn = true;
		EtceteraAndroid.promptToTakePhoto ("photo.jpg");
		SelectPictureScreen.transform.FindChild ("CameraSelect").transform.gameObject.SetActive (true);
		GameManager._obj.UI_TweenX (SelectPictureScreen.transform.FindChild ("SelectOption").gameObject, -1200f, 0.25f);
		GameManager._obj.UI_TweenX (SelectPictureScreen.transform.FindChild ("CameraSelect").gameObject, 0f, 0.25f);
	}
	#endregion

	#region Exit
	/// <summary>
	/// Exits the pop clicked.
	/// </summary>
	public void ExitPopClicked ()
	{
		// Chooses by the pressed button's name: "yesBtn" quits, and any other button hides the
		// popup.
		string selectedName = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.name;
		switch (selectedName) {
		case "yesBtn":
				Application.Quit ();
			break;
		default:
			GameManager._obj.HideExitPopUp ();
			break;
		}

	}
	#endregion

	#region Promotion
	public void PromotionYesClicked ()
	{
		// The link comes from ThirdParties.i.gamePromotionLink. The promotion is hidden only after
		// it opens online; when offline it stays up.
		if (ThirdParties.i.IsInternetAvailable ()) {
			ThirdParties.i.FlurryGALogEvent ("Promotion Yes Clicked");
			Application.OpenURL (ThirdParties.i.gamePromotionLink);
			IntroScenePlay._obj.HideGamePromotion ();
		} else {
			ThirdParties.i.ShowToastMessage ("Check Your Internet Connection!");
		}
	}

	public void PromotionNoClicked ()
	{
		// Declining always logs the event and hides the promotion, whatever the connection.
		ThirdParties.i.FlurryGALogEvent ("Promotion No Clicked");
		IntroScenePlay._obj.HideGamePromotion ();
	}
	#endregion

}
