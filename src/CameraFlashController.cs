/*
 * Jumps the object to a random point within the x and y ranges, at z 0, over and over from start.
 */
using UnityEngine;

public class CameraFlashController : MonoBehaviour {

	public float xRangeMin;
	public float yRangeMin;
	public float xRangeMax;
	public float yRangeMax;
	private Vector3 startPosition;
	// Use this for initialization
	void Start () {
	
		// The integer overload of Random.Range excludes its maximum, so the interval is 1, 2 or 3
		// seconds and stays fixed for the object's lifetime.
		float randInterval = Random.Range (1, 4);

		InvokeRepeating ("ChangePosition", 0f, randInterval);
	}
	
	
	void ChangePosition ()
	{
		Vector3 newPosition = new Vector3 (Random.Range (xRangeMin, xRangeMax), Random.Range (yRangeMin, yRangeMax), 0);

		transform.position = newPosition;
	}
}
