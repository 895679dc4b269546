using UnityEngine;
using System;

public class ButtonWiggleEffect : MonoBehaviour
{
	float counter;
	float scaleX, scaleY;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// counter grows a fixed step per frame, so the wiggle speed depends on frame rate.
		counter += 0.01f;
		// Each axis ranges from 1 to 1.1, a quarter period apart.
		scaleX = ((Mathf.Sin (counter * 10) + 1) / 2) * 0.1f + 1;
		scaleY = ((Mathf.Cos (counter * 10) + 1) / 2) * 0.1f + 1;

		this.transform.localScale = new Vector3 (scaleX, scaleY, 1);

		// 10π covers 50 full periods of sin(counter*10), so the reset causes no jump.
		if (counter > (float)(Math.PI * 10)) {
			counter = 0;
		}
	}
}
