/*
 * Previews, saves and shows a picture held in GameManager. Once saved, the picture's path is kept
 * in PlayerPrefs and reloaded from there onto the avatar.
 */
using UnityEngine;
using UnityEngine.UI;

public class GalleryScript : MonoBehaviour {

    public static GalleryScript _obj;

    public GameObject imagePreview;
    public GameObject _avatarClip;
    public GameObject _avatarAction;
	// Use this for initialization
	void Start () {
        _obj = this;
	}

    public void PreviewImage()
    {
        Texture2D t = GameManager._obj._imageTexture;
        Vector2 pivot = new Vector2(0.5f, 0.5f);
        // The sprite spans the whole texture with a centred pivot.
        Sprite sprite = Sprite.Create(t, new Rect(0.0f, 0.0f, t.width, t.height), pivot);

        imagePreview.GetComponent<Image>().sprite = sprite;
    }

    public void Hello()
    {
    }
    public void SetGalleryImage()
    {
        GameManager._obj.SaveImageToResource(GameManager._obj._imageTexture, GameManager._obj._imagePath);
        ButtonHandler._obj.PictureFinalised("GALLERY");
        // Stored before DisplayGalleryImage runs, because that method reads the path back from
        // PlayerPrefs.
        PlayerPrefs.SetString("IMAGE_PATH", GameManager._obj._imagePath);

        DisplayGalleryImage();
    }

    public void DisplayGalleryImage()
    {
        // With no avatar image assigned, nothing is loaded and the label is left unchanged.
        if(_avatarClip)
        {
            Texture2D t = GameManager._obj.GetImageFromResource(PlayerPrefs.GetString("IMAGE_PATH"));
            Vector2 pivot = new Vector2(0.5f, 0.5f);
            Sprite sprite = Sprite.Create(t, new Rect(0.0f, 0.0f, t.width, t.height), pivot);

            _avatarClip.GetComponent<Image>().sprite = sprite;
            _avatarAction.GetComponent<Text>().text = "Change Picture";
        }
        
    }

}
