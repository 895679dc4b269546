/*
 * Shows and stores the profile picture taken with the camera. PreviewImage puts
 * GameManager._obj._imageTexture into the preview Image. SetCameraImage saves that texture to
 * _imagePath, finalises the choice through ButtonHandler and records the path under IMAGE_PATH.
 * DisplayCameraImage then reloads the saved file into _avatarClip.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraScript : MonoBehaviour {
	public static CameraScript _obj;
	public GameObject imagePreview;
	public GameObject _avatarClip;
	public GameObject _avatarAction;
	
	// Use this for initialization
	void Start () {
		_obj = this;
	}
	
	public void PreviewImage ()
	{
		Texture2D image = GameManager._obj._imageTexture;
		imagePreview.GetComponent<Image> ().sprite = Sprite.Create (image, new Rect (0, 0, image.width, image.height), new Vector2 (0.5f, 0.5f));
	}

	public void Hello ()
	{
    }
	
	public void SetCameraImage ()
	{
		GameManager._obj.SaveImageToResource (GameManager._obj._imageTexture, GameManager._obj._imagePath);
		ButtonHandler._obj.PictureFinalised("CAMERA");
		// IMAGE_PATH must be written before DisplayCameraImage, because that method reads the path
		// back from PlayerPrefs.
		PlayerPrefs.SetString ("IMAGE_PATH", GameManager._obj._imagePath);
		DisplayCameraImage ();
	}

	public void DisplayCameraImage ()
	{
		// Skipped when no avatar clip is assigned in this scene.
		if (_avatarClip) {
			Texture2D image = GameManager._obj.GetImageFromResource (PlayerPrefs.GetString ("IMAGE_PATH"));
			_avatarClip.GetComponent<Image> ().sprite = Sprite.Create (image, new Rect (0, 0, image.width, image.height), new Vector2 (0.5f, 0.5f));
			_avatarAction.GetComponent<Text> ().text = "Change Picture";
		}
	}
}
