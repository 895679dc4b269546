/*
 * Moves a catching hand back and forth between the top and down points with chained linear tweens;
 * each leg's OnComplete starts the opposite leg at the full TWEEN_TIME. A mouse click or
 * StopHandMove kills the tween. Resuming restarts the current direction with a time scaled to the
 * distance left, so the speed stays the same.
 */
using UnityEngine;
using DG.Tweening;

public class TweenHand : MonoBehaviour
{
    public static TweenHand _obj;

    public GameObject CatchingHand;
    public Vector2 top = new Vector2(6.5f, 4);
    public Vector2 down = new Vector2(7.25f, -3.5f);

    string handDirection = "up";
    bool isDoTween = true;
    float TWEEN_TIME = 2f;
    float tweenTime = 2f;

    void Awake()
    {
        _obj = this;
    }

    void Start()
    {
        TweenHand1(handDirection, CalculateTime());
    }

    public void StartHandMove()
    {
        isDoTween = true;
        CatchingHand.transform.DOKill();
        TweenHand1(handDirection, CalculateTime());
    }

    public void StopHandMove()
    {
        isDoTween = false;
        CatchingHand.transform.DOKill();
    }

    void TweenHand1(string dir, float passedTweenTime)
    {
        switch (dir)
        {
            case "up":
                handDirection = "up";
                CatchingHand.transform.DOMove(top, passedTweenTime).SetEase(Ease.Linear).OnComplete(() =>
                {
                    TweenHand1("down", TWEEN_TIME);
                });
                break;
            case "down":
                handDirection = "down";
                CatchingHand.transform.DOMove(down, passedTweenTime).SetEase(Ease.Linear).OnComplete(() =>
                {
                    TweenHand1("up", TWEEN_TIME);
                });
                break;
        }
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Mouse0))
        {
            isDoTween = !isDoTween;
            if(isDoTween)
            {
                TweenHand1(handDirection, CalculateTime());
            }
            else
            {
                CatchingHand.transform.DOKill();
            }
        }
    }

    float CalculateTime()
    {
        float distance = 0;
        switch(handDirection)
        {
            case "up":
                distance = Mathf.Abs(top.y) - CatchingHand.transform.position.y;
                break;
            case "down":
                distance = Mathf.Abs(down.y) + CatchingHand.transform.position.y;
                break;
        }

        // Speed is fixed so that the full vertical span takes two seconds. With top.y 4 and down.y
        // -3.5, a hand at y 1 going up has 3 units left and gets 3 × 2 / 7.5 = 0.8 seconds. Only y
        // is measured, and the sums assume top is above zero and down is below it.
        tweenTime = distance * (2 / (Mathf.Abs(top.y) + Mathf.Abs(down.y)));

        return tweenTime;
    }

}
