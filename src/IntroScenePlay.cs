using UnityEngine;

/// <summary>
/// Shows the game promotion on the intro screen when a promotion link is set.
/// </summary>
public class IntroScenePlay : MonoBehaviour
{
    public static IntroScenePlay _obj;

    public GameObject GamePromotion;

    void Awake()
    {
        _obj = this;
    }

    void Start()
    {
        if (ThirdParties.i.gamePromotionLink != string.Empty)
        {
            GamePromotion.SetActive(true);
            GameManager._obj._isPromoPopup = true;
        }
        else
        {
            GamePromotion.SetActive(false);
        }
    }

    public void HideGamePromotion()
    {
        GamePromotion.SetActive(false);
        GameManager._obj._isPromoPopup = false;
    }
}
