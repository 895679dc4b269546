using UnityEngine;
using DG.Tweening;

public class EventCompletion : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    public void ReverseTween(GameObject star)
    {

    }

	
}
