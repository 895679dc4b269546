using UnityEngine;

/// <summary>
/// The intro menu buttons are this object's children. While the player is first-time they wait
/// off-screen, and TweenIn slides them back to their places.
/// </summary>
public class TweenButtons : MonoBehaviour
{
    public static TweenButtons _obj;

    float[] _inX;
    float offScreenX = -1200f;
    float TWEEN_TIME = 0.5f;

    void Awake()
    {
        _obj = this;
    }

    void Start()
    {
        _inX = new float[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            RectTransform _button = transform.GetChild(i).GetComponent<RectTransform>();
            _inX[i] = _button.anchoredPosition.x;

            if (PlayerPrefs.GetInt("IS_USER_FIRST_TIME") == 0)
            {
                _button.anchoredPosition = new Vector2(offScreenX, _button.anchoredPosition.y);
            }
        }
    }

    public void TweenIn()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            GameManager._obj.UI_TweenX(transform.GetChild(i).gameObject, _inX[i], TWEEN_TIME);
        }
    }
}
