/*
 * At scene start, this registers the instance in _obj and finds TeamContainerNew. It shows the
 * banner when ThirdParties.i.isBannerActiveOutgame is 1 and hides it otherwise, hands
 * soundContainer to SoundManager, refreshes the sound toggle, and sets Time.timeScale back to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CWCTeamSelection : MonoBehaviour {
	public static CWCTeamSelection _obj;
	public GameObject soundContainer;
	string[] teamName = new string[] {"IND", "AUS", "PAK", "SL", "SA", "WI", "ENG", "NZ", "BAN", "IRE", "ZIM", "AFG", "SCO", "UAE"};

	GameObject TeamContainer;
	int teamCounter;
	float mouseDelta, lastMousePosition;
	float SwipeSensitivity = 20;
	bool b_isSwiped;
	// Use this for initialization
	void Start () {
		_obj = this;
		TeamContainer = GameObject.Find("TeamContainerNew");
		if (ThirdParties.i.isBannerActiveOutgame == 1) {
			ThirdParties.i.ShowBanner ();
		} else {
			ThirdParties.i.HideBanner ();
		}
		SoundManager._obj.soundHandler = soundContainer;
		SoundManager._obj.toggleSoundButton ();
		Time.timeScale = 1;
	}
}
