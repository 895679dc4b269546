/*
 * Scores a hit ball when its trigger meets a named scoring zone, and destroys the ball two seconds
 * after it spawns. The zone name sets the runs, updates the consecutive-four and consecutive-six
 * streaks and the totals kept on GameManager, reports achievements through ThirdParties, and
 * passes the runs to the player controller of the selected mode. In CWC and IPL modes, sixes build
 * toward a free hit that any other scoring hit cancels. The touched zone plays a hit animation
 * that BackToNormal reverts one second later.
 */
using UnityEngine;
using DG.Tweening;

public class BallHitController : MonoBehaviour {

	GameObject _collider;
	int flipCounter;
	GameObject _flipObject;
	/// <summary>
	/// Index into GameManager's parallel ACH_ID, ACH_LIST and ACH_POINTS arrays for the achievement
	/// being reported.
	/// </summary>
	int ACH_INDEX;
	/// <summary>
	/// Duration in seconds of each scale tween in the flip sequence.
	/// </summary>
	float _flipTime = 0.07f;

	void Start () {

		Destroy(gameObject, 2);

	}

	/// <summary>
	/// Chains the flip tweens: the first FlipObjectTwice call sets flipCounter to 1, so the next
	/// tween goes to 0.0, then 0.9, and so on; the tween started at counter 10 goes to 0.9 and
	/// makes the counter 11, which ends the chain after eleven tweens with X scale 0.9.
	/// </summary>
	void CountDownCompleted()
	{
		if(flipCounter <= 10)
		{
			if(flipCounter % 2 == 0)
			{
				FlipObjectTwice(_flipObject, 0.9f);
			}else{
				FlipObjectTwice(_flipObject, 0.0f);
			}
		}
	}

	void OnTriggerEnter2D(Collider2D _col) {

		// Disabling this ball's own collider first means only the first zone it enters is scored,
		// even if it overlaps another one afterwards.
		GetComponent<Collider2D>().enabled = false;

		if(_col.transform.name == "Six")
		{
			// PRACTICE mode plays no hit sound.
			if(GameManager._obj.SelectedMode == "IPL" || GameManager._obj.SelectedMode == "CWC" || GameManager._obj.SelectedMode == "CHALLENGE" || GameManager._obj.SelectedMode == "KNOCKOUT")
			{
				SoundManager._obj.PlaySixHitSound();
			}
			
			GameManager._obj.FOUR_COUNT = 0;
			GameManager._obj.SIX_COUNT ++;
			GameManager._obj.TOTAL_SIX_COUNT ++;
			
			// The 6 check comes first; reaching 6 reports index 3 and resets the streak, so a
			// seventh six counts as 1 and the ninth can earn index 2 again.
			if(GameManager._obj.SIX_COUNT == 6)
			{
				ACH_INDEX = 3;
				ThirdParties.i.ReportAchievements(GameManager._obj.ACH_ID[ACH_INDEX], GameManager._obj.ACH_LIST[ACH_INDEX], GameManager._obj.ACH_POINTS[ACH_INDEX]);
				GameManager._obj.SIX_COUNT = 0;
			}else if(GameManager._obj.SIX_COUNT == 3)
			{
				// Three sixes in a row report achievement 2; the streak goes on toward six.
				ACH_INDEX = 2;
				ThirdParties.i.ReportAchievements(GameManager._obj.ACH_ID[ACH_INDEX], GameManager._obj.ACH_LIST[ACH_INDEX], GameManager._obj.ACH_POINTS[ACH_INDEX]);
			}

			// An equality test, so this achievement fires only on the six that makes the total
			// exactly 25.
			if(GameManager._obj.TOTAL_SIX_COUNT == 25)
			{
				ACH_INDEX = 8;
				ThirdParties.i.ReportAchievements(GameManager._obj.ACH_ID[ACH_INDEX], GameManager._obj.ACH_LIST[ACH_INDEX], GameManager._obj.ACH_POINTS[ACH_INDEX]);
			}
			
			if(GameManager._obj.SelectedMode == "CWC" || GameManager._obj.SelectedMode == "IPL")
			{
				// The second argument is 0 for every run-scoring hit here; the stumps handler in
				// BallMoveController passes 1.
				PlayerController._obj.UpdateScore(6, 0);
				GameManager._obj._lastBallDot = false;
				// Only sixes increment this counter; any other scoring hit in these modes calls
				// CancelFreeHit instead.
				PlayerController._obj.FREE_HIT_SIX_COUNT ++;
				
				// The free-hit message is shown once per build-up, on the first six after the flag
				// was cleared.
				if(!GameManager._obj._freeHitPopUpShown)
				{
					GameManager._obj._freeHitPopUpShown = true;
					PlayerController._obj.ShowFreeHitMsg();
				}
				
				PlayerController._obj.DisplayCurrentSixes();
				
				// At six sixes the counter and popup flag reset and _freeHitShot is set, which
				// BallMoveController checks to skip the bowled penalty.
				if(PlayerController._obj.FREE_HIT_SIX_COUNT == 6)
				{
					PlayerController._obj.FREE_HIT_SIX_COUNT = 0;
					GameManager._obj._freeHitPopUpShown = false;
					GameManager._obj._freeHitShot = true;
					PlayerController._obj.HideFreeHitMsg();
					PlayerController._obj.EnableFreeHit();
				}
			}
			else if(GameManager._obj.SelectedMode == "CHALLENGE")
			{
				PlayerControllerChallenge._obj.UpdateScore(6, 0);
			}
			
			else if(GameManager._obj.SelectedMode == "KNOCKOUT")
			{
				PlayerControllerKnockout._obj.UpdateScore(6, 0);
			}
			
			else if(GameManager._obj.SelectedMode == "PRACTICE")
			{
				PlayerControllerPractice._obj.UpdateScore(6, 0);
			}
		}
		else if(_col.transform.name == "Four")
		{
			if(GameManager._obj.SelectedMode == "IPL" || GameManager._obj.SelectedMode == "CWC" || GameManager._obj.SelectedMode == "CHALLENGE" || GameManager._obj.SelectedMode == "KNOCKOUT")
			{
				SoundManager._obj.PlaySixHitSound();
			}
			
			GameManager._obj._lastBallDot = false;
			// A four breaks the six streak and follows the same pattern: 3 reports index 0, 6
			// reports index 1 and resets, and a total of exactly 25 reports index 7.
			GameManager._obj.SIX_COUNT = 0;
			GameManager._obj.FOUR_COUNT ++;
			GameManager._obj.TOTAL_FOUR_COUNT ++;
			
			if(GameManager._obj.FOUR_COUNT == 6)
			{
				ACH_INDEX = 1;
				ThirdParties.i.ReportAchievements(GameManager._obj.ACH_ID[ACH_INDEX], GameManager._obj.ACH_LIST[ACH_INDEX], GameManager._obj.ACH_POINTS[ACH_INDEX]);
				GameManager._obj.FOUR_COUNT = 0;
			}else if(GameManager._obj.FOUR_COUNT == 3)
			{
				ACH_INDEX = 0;
				ThirdParties.i.ReportAchievements(GameManager._obj.ACH_ID[ACH_INDEX], GameManager._obj.ACH_LIST[ACH_INDEX], GameManager._obj.ACH_POINTS[ACH_INDEX]);
			}

			if(GameManager._obj.TOTAL_FOUR_COUNT == 25)
			{
				ACH_INDEX = 7;
				ThirdParties.i.ReportAchievements(GameManager._obj.ACH_ID[ACH_INDEX], GameManager._obj.ACH_LIST[ACH_INDEX], GameManager._obj.ACH_POINTS[ACH_INDEX]);
			}
			
			if(GameManager._obj.SelectedMode == "CWC" || GameManager._obj.SelectedMode == "IPL")
			{
				PlayerController._obj.CancelFreeHit();
				
				PlayerController._obj.UpdateScore(4, 0);
			}
			else if(GameManager._obj.SelectedMode == "CHALLENGE")
			{
				PlayerControllerChallenge._obj.UpdateScore(4, 0);
			}
			
			else if(GameManager._obj.SelectedMode == "KNOCKOUT")
			{
				PlayerControllerKnockout._obj.UpdateScore(4, 0);
			}
			
			else if(GameManager._obj.SelectedMode == "PRACTICE")
			{
				PlayerControllerPractice._obj.UpdateScore(4, 0);
			}
		}
		else if(_col.transform.name == "Three")
		{ 
			// Ones, twos and threes end both boundary streaks and report no achievements.
			GameManager._obj._lastBallDot = false;
			GameManager._obj.FOUR_COUNT = 0;
			GameManager._obj.SIX_COUNT = 0;
			if(GameManager._obj.SelectedMode == "CWC" || GameManager._obj.SelectedMode == "IPL")
			{
				PlayerController._obj.CancelFreeHit();
				PlayerController._obj.UpdateScore(3, 0);
			}
			else if(GameManager._obj.SelectedMode == "CHALLENGE")
			{
				PlayerControllerChallenge._obj.UpdateScore(3, 0);
			}
			
			else if(GameManager._obj.SelectedMode == "KNOCKOUT")
			{
				PlayerControllerKnockout._obj.UpdateScore(3, 0);
			}
			
			else if(GameManager._obj.SelectedMode == "PRACTICE")
			{
				PlayerControllerPractice._obj.UpdateScore(3, 0);
			}
		}
		else if(_col.transform.name == "Two")
		{
			GameManager._obj._lastBallDot = false;
			GameManager._obj.FOUR_COUNT = 0;
			GameManager._obj.SIX_COUNT = 0;
			if(GameManager._obj.SelectedMode == "CWC" || GameManager._obj.SelectedMode == "IPL")
			{
				PlayerController._obj.CancelFreeHit();
				PlayerController._obj.UpdateScore(2, 0);
			}
			else if(GameManager._obj.SelectedMode == "CHALLENGE")
			{
				PlayerControllerChallenge._obj.UpdateScore(2, 0);
			}
			
			else if(GameManager._obj.SelectedMode == "KNOCKOUT")
			{
				PlayerControllerKnockout._obj.UpdateScore(2, 0);
			}
			
			else if(GameManager._obj.SelectedMode == "PRACTICE")
			{
				PlayerControllerPractice._obj.UpdateScore(2, 0);
			}
		}
		else if(_col.transform.name == "One")
		{ 
			GameManager._obj._lastBallDot = false;
			GameManager._obj.FOUR_COUNT = 0;
			GameManager._obj.SIX_COUNT = 0;
			if(GameManager._obj.SelectedMode == "CWC" || GameManager._obj.SelectedMode == "IPL")
			{
				PlayerController._obj.CancelFreeHit();
				PlayerController._obj.UpdateScore(1, 0);
			}
			else if(GameManager._obj.SelectedMode == "CHALLENGE")
			{
				PlayerControllerChallenge._obj.UpdateScore(1, 0);
			}
			
			else if(GameManager._obj.SelectedMode == "KNOCKOUT")
			{
				PlayerControllerKnockout._obj.UpdateScore(1, 0);
			}
			
			else if(GameManager._obj.SelectedMode == "PRACTICE")
			{
				PlayerControllerPractice._obj.UpdateScore(1, 0);
			}
		}
		
		// Stumps is listed so that they also animate; any other collider only has this ball's
		// collider disabled.
		if(_col.transform.name == "Six" || _col.transform.name == "Four" ||  _col.transform.name == "Three" || _col.transform.name == "Two" || 
		  _col.transform.name == "One" || _col.transform.name == "Stumps")
		{
			_collider = _col.gameObject;
			_collider.GetComponent<Animator>().SetBool("normal", false);
			_collider.GetComponent<Animator>().SetBool("hit", true);
			Invoke("BackToNormal", 1f);
		}
	}
	
	void BackToNormal()
	{
		_collider.GetComponent<Animator>().SetBool("hit", false);
		_collider.GetComponent<Animator>().SetBool("normal", true);
	}

	/// <summary>
	/// Stores the target and bumps flipCounter before tweening child 0's X scale, because
	/// CountDownCompleted reads both once the tween ends.
	/// </summary>
	void FlipObjectTwice(GameObject _obj, float _XScale)
	{
		_flipObject = _obj;
		flipCounter ++;

		_flipObject.transform.GetChild(0).DOScaleX(_XScale, _flipTime).OnComplete(()=>{
			CountDownCompleted();
		});
	}
}
