/*
 * Runs when the countdown finishes. It clears GameManager's countdown flag and asks the player
 * controller for the selected mode to hide its prompt.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountDownScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
        
    }

    public void CountDownComplete()
    {
        GameManager._obj.isCountDownOn = false;
        // CWC and IPL share one controller. Any other mode string leaves every prompt as it is.
        if(GameManager._obj.SelectedMode == "CWC" || GameManager._obj.SelectedMode == "IPL")
            PlayerController._obj.HideLetsPlay();
        else if(GameManager._obj.SelectedMode == "CHALLENGE")
            PlayerControllerChallenge._obj.HideLetsPlay();
        else if(GameManager._obj.SelectedMode == "KNOCKOUT")
            PlayerControllerKnockout._obj.HideLetsPlay();
        else if(GameManager._obj.SelectedMode == "PRACTICE")
            PlayerControllerPractice._obj.HideLetsPlay();

    }
	
	
}
