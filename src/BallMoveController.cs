/*
 * Moves a bowled ball along a fixed path. Start places it, sets its vertical speed and bounce from
 * GameManager.BALL_NUMBER, and destroys it after four seconds. Update then steps it each frame by
 * fixed offsets until hit is set. Reaching the Stumps trigger records a bowled dismissal for the
 * active mode and plays the stumps' bowled animation.
 */
using UnityEngine;

public class BallMoveController : MonoBehaviour {

	/// <summary>
	/// World Y below which the ball bounces, once only.
	/// </summary>
	float groundY = -3.73f;

	float[] xForce;
	float[] yForce;
	
	float[] gravityScale;
	float[] bounceScale;

	public static int BALL_NUMBER_1 = 1;
	public static int BALL_NUMBER_2 = 2;
	public static int BALL_NUMBER_3 = 3;
	public static int BALL_NUMBER_4 = 4;
	public static int BALL_NUMBER_5 = 5;
	public static int BOUNCER = 6;
	
	public static int lastBall = 7;
	
	const int ArrayCount = 4;
	
	GameObject _collider;
	public bool hit;

	public float bounce;
	public float gravity;
	public float xSpeed;
	public float ySpeed;

	public string str;

	bool b_isBallHit;

	public PhysicsMaterial2D bounceMaterial;

	void Start () {

		SetBallVariable();

		Destroy(gameObject, 4);
	}

	void SetBallVariable()
	{
		float _x = 11f;
		float _y = -0.5f;
		xSpeed = -0.231f;

		// Ball numbers outside 1 to 5, including BOUNCER, leave ySpeed and bounce at their
		// serialized values.
		if(GameManager._obj.BALL_NUMBER == BALL_NUMBER_1)
		{
			ySpeed = -0.06f;
			bounce = -0.8f;
		}
		else if(GameManager._obj.BALL_NUMBER == BALL_NUMBER_2)
		{
			ySpeed = -0.065f;
			bounce = -0.7f;
		}
		else if(GameManager._obj.BALL_NUMBER == BALL_NUMBER_3)
		{
			ySpeed = -0.072f;
			bounce = -0.63f;
		}else if(GameManager._obj.BALL_NUMBER == BALL_NUMBER_4)
		{
			ySpeed = -0.072f;
			bounce = -0.52f;
		}else if(GameManager._obj.BALL_NUMBER == BALL_NUMBER_5)
		{
			ySpeed = -0.075f;
			bounce = -0.6f;
		}
		
		transform.position = new Vector3(_x, _y, 0);
	}

	void UpdatePosition()
	{
	}
	
	// Update is called once per frame
	void Update () {
		// While paused the ball freezes, but the four-second Destroy timer set in Start still
		// runs.
		if (GameManager._obj.b_isGamePaused) {
			return;
		}

		if(!hit)
		{
			Vector3 _vec = transform.position;
			// bounce is negative, so multiplying flips and damps the vertical speed; ball 1 goes
			// from -0.06 to 0.048 per frame. b_isBallHit stops a second bounce.
			if(_vec.y < groundY && !b_isBallHit)
			{
				b_isBallHit = true;
				ySpeed *= bounce;
			}
			// Offsets are applied per frame, not scaled by Time.deltaTime.
			transform.position =  new Vector3(transform.position.x + xSpeed, transform.position.y + ySpeed, 0);
		}
	
	}
	
	void OnCollisionEnter2D(Collision2D _col) {
	}
	
	void OnTriggerEnter2D(Collider2D _col) {
		if(_col.transform.name == "Stumps")
		{
			if(GameManager._obj.SelectedMode == "CWC" || GameManager._obj.SelectedMode == "IPL")
			{
				// On a free-hit shot the bowled stat, sound, TEMP_SCORE reset and CancelFreeHit
				// are skipped, but UpdateScore(0, 1) still runs.
				if(!GameManager._obj._freeHitShot)
				{
					GameManager._obj._currentStats.s_bowledout ++;
					SoundManager._obj.PlayBowledSound();
					PlayerController._obj.TEMP_SCORE = 0;

					PlayerController._obj.CancelFreeHit();
				}
				PlayerController._obj.UpdateScore(0, 1);
			}
			else if(GameManager._obj.SelectedMode == "CHALLENGE")
			{
				GameManager._obj._currentStats.s_bowledout ++;
				SoundManager._obj.PlayBowledSound();

				PlayerControllerChallenge._obj.TEMP_SCORE = 0;
				PlayerControllerChallenge._obj.UpdateScore(0, 1);
			}else if(GameManager._obj.SelectedMode == "KNOCKOUT")
			{
				GameManager._obj._currentStats.s_bowledout ++;
				SoundManager._obj.PlayBowledSound();
				
				PlayerControllerKnockout._obj.TEMP_SCORE = 0;
				PlayerControllerKnockout._obj.UpdateScore(0, 1);
			}
			
			// PRACTICE records nothing here but still plays the bowled animation.
			_collider = _col.gameObject;
			_collider.GetComponent<Animator>().SetBool("normal", false);
			_collider.GetComponent<Animator>().SetBool("bowled", true);
			Invoke("BackToNormal", 1f);

		}
	}

	void BackToNormal()
	{
		_collider.GetComponent<Animator>().SetBool("bowled", false);
		_collider.GetComponent<Animator>().SetBool("normal", true);
	}
}
