using UnityEngine;
using DG.Tweening;

/// <summary>
/// Slides objects across the screen by viewport x: 0.5 is the centre, 2 and -2 are off-screen.
/// </summary>
public class TweenX : MonoBehaviour
{
    public static TweenX _obj;

    void Awake()
    {
        _obj = this;
    }

    public void MoveObject(GameObject obj, float x, float time)
    {
        float _worldX = Camera.main.ViewportToWorldPoint(new Vector3(x, 0.5f, 0f)).x;
        obj.transform.DOMoveX(_worldX, time);
    }
}
