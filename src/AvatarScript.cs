/*
 * Drives an avatar picker that tints fifteen frames grey and the chosen one white, and stores the
 * confirmed choice in PlayerPrefs under P_SELECTED_AVATAR. That stored index is used both as a
 * child index of _avatarContainer and as an index into GameManager's sprite array, so the two must
 * be in the same order.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AvatarScript : MonoBehaviour
{

		public static AvatarScript _obj;
		public Sprite _basicFrame;
		public GameObject _avatarContainer;
		private string tempStr;
		public GameObject _avatarClip;
		public GameObject _avatarAction;
	
		// Use this for initialization
		void Start ()
		{
				_obj = this;
				HighlightSelectedAvatar ();
		}
	
		public void AvatarClicked ()
		{
				// Holds the clicked button's name; SetAvatar later parses its characters from
				// index 6 on, so they must form an integer or int.Parse throws.
				tempStr = EventSystem.current.currentSelectedGameObject.name;
				ResetAllFrame ();
				_avatarContainer.transform.FindChild (tempStr).GetChild (0).GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
		}
	
		public void ResetAllFrame ()
		{
				Color tempColor = new Color (120f / 255f, 120f / 255f, 120f / 255f, 1f);
				// Children 0 to 14 inclusive, fifteen frames; a container with fewer children
				// makes GetChild throw.
				for (int i = 0; i <= 14; i++) {
						_avatarContainer.transform.GetChild (i).GetChild (0).GetComponent<Image> ().color = tempColor;
				}
		}
	
		public void HighlightSelectedAvatar ()
		{
				ResetAllFrame ();
				_avatarContainer.transform.GetChild (PlayerPrefs.GetInt ("P_SELECTED_AVATAR")).GetChild (0).GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
		}
	
		public void SetAvatar ()
		{
				if (tempStr != null) {
						PlayerPrefs.SetInt ("P_SELECTED_AVATAR", int.Parse (tempStr.Substring (6)));
				}
				ButtonHandler._obj.PictureFinalised ("AVATAR");
				HighlightSelectedAvatar ();
				DisplayAvatar ();
		}
	
		public void DisplayAvatar ()
		{
				if (_avatarClip) {
						_avatarClip.GetComponent<Image> ().sprite = GameManager._obj._avatarSprite [PlayerPrefs.GetInt ("P_SELECTED_AVATAR")];
						// Index 0, which is also what PlayerPrefs.GetInt returns when nothing is
						// saved, shows "Set Picture".
						if (PlayerPrefs.GetInt ("P_SELECTED_AVATAR") > 0) {
								_avatarAction.GetComponent<Text> ().text = "Change Picture";
						} else {
								_avatarAction.GetComponent<Text> ().text = "Set Picture";
						}
				}
		}
	
}
