/*
 * Turns a collider named "ballHit" that touches this hand into a catch. The ball is destroyed, the
 * wicket is scored through the controller matching GameManager's selected mode, and the parent's
 * Animator plays a catch pose that resets one second later.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class RotateHand : MonoBehaviour
{
    private Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = transform.parent.GetComponent<Animator>();
    }

    private void OnTriggerEnter2D(Collider2D _col)
    {
        if(_col.name == "ballHit")
        {
            Destroy(_col.gameObject);

            GameManager._obj._lastBallDot = false;  // Turn off last ball dot color when the ball is hit...

            // In CWC or IPL, a catch on a free-hit shot still calls UpdateScore but skips the
            // catch count, the sound and the free-hit reset; modes not listed here only play the
            // animation.
            if (GameManager._obj.SelectedMode == "CWC" || GameManager._obj.SelectedMode == "IPL")
            {
                // Check if we are getting out after free hit...
                if (!GameManager._obj._freeHitShot)
                {
                    PlayerController._obj.TEMP_SCORE = 0;
                    PlayerController._obj.CancelFreeHit();
                    GameManager._obj._currentStats.s_catchout++;
                    SoundManager._obj.PlayBowledSound();
                }
                
                PlayerController._obj.UpdateScore(0, 1);
            }
            else if (GameManager._obj.SelectedMode == "CHALLENGE")
            {
                PlayerControllerChallenge._obj.TEMP_SCORE = 0;
                GameManager._obj._currentStats.s_catchout++;
                SoundManager._obj.PlayBowledSound();
                PlayerControllerChallenge._obj.UpdateScore(0, 1);
            }
            else if (GameManager._obj.SelectedMode == "KNOCKOUT")
            {
                PlayerControllerKnockout._obj.TEMP_SCORE = 0;
                GameManager._obj._currentStats.s_catchout++;
                SoundManager._obj.PlayBowledSound();
                PlayerControllerKnockout._obj.UpdateScore(0, 1);
            }

            // Both bools are cleared first so the animator never has catch and normal set
            // together.
            StopAnimation();

            anim.SetBool("catch", true);
            // Invoke finds the method by its name, so renaming BackToNormal silently stops the
            // reset.
            Invoke("BackToNormal", 1f);
        }
    }

    private void BackToNormal()
    {
        StopAnimation();
        anim.SetBool("normal", true);
    }

    private void StopAnimation()
    {
        anim.SetBool("catch", false);
        anim.SetBool("normal", false);
    }
}
