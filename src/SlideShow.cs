/*
 * Cycles one sprite object through a slideshow. ForwardTween swaps in the next sprite and slides
 * the object to x 0, it rests five seconds, and ReverseTween slides it to x 3. Each tween's
 * OnComplete calls SlideShowCompleted, which picks the next step from b_playForward.
 */
using UnityEngine;
using DG.Tweening;

public class SlideShow : MonoBehaviour
{
    public Sprite[] _sprites;
    bool b_playForward = true;
    bool b_delay = false;

    int index;
    int max;
    public GameObject currentObj;
    GameObject nextObj;


    // Start is called before the first frame update
    void Start()
    {
        max = _sprites.Length;

        ForwardTween();
        currentObj.transform.position = new Vector2(5, currentObj.transform.position.y);
        currentObj.transform.DOScale(new Vector2(1.78f, 1.78f), 0);
    }

    public void SlideShowCompleted(GameObject currentObject)
    {
        currentObj = currentObject;
        if (!b_playForward)
            Invoke("ReverseTween", 5f);
        else
            Invoke("ForwardTween", 0);
    }

    void ForwardTween()
    {
        // The index is advanced before use, so the first slide shows _sprites[1] and element 0
        // appears only after the wrap; _sprites must hold at least one sprite.
        index++;
        if(index >= max)
        {
            index = 0;
        }
        currentObj.GetComponent<SpriteRenderer>().sprite = _sprites[index];

        b_playForward = !b_playForward;
        currentObj.transform.DOMoveX(0, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
        {
            SlideShowCompleted(currentObj);
        });
    }

    void ReverseTween()
    {
        b_playForward = !b_playForward;
        currentObj.transform.DOMoveX(3, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
        {
            SlideShowCompleted(currentObj);
        });
    }
}
