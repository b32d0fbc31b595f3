/*
 * Drives one shot ball in the goalie minigame. Start spawns a shooter object for the ball and then
 * calls Reset. Reset picks a random shot angle, places the ball at the manager's spawn position
 * and pushes it with a stored force. FixedUpdate adds an impulse on every physics step once the
 * ball reaches the shooter's line. Goal and border contacts deduct score, play sounds and, after a
 * second, park the ball inactive under BallPool. Reset re-arms every one-shot flag, so it is what
 * reuses a pooled ball.
 */
using UnityEngine;
using System.Collections;

public class BallScript : MonoBehaviour {
	

	
	public AudioClip postSound;
	public AudioClip BallKickSound;
	
	public Sprite WithShadow;
	public Sprite NoShadow;
	
	public GameObject Pool;
	public GameObject Goal;
	
	/// <summary>
	/// The push applied by Reset; it is built once in Start from Start's vy, and every later Reset
	/// reuses it unchanged.
	/// </summary>
	private Vector2 Velocity;
	
	
	public float PositionWherePlayerShotsTheBall;
	
	public float vy;
	public Vector2 VelocityY;

	
	public float angle;
	public float sindangle;
	
	public float force;
	
	public float timeScoreAdding;
	private GameObject myPlayer;

	/// <summary>
	/// TouchedGoal, NegativeBool, BallNetOnce and BallKickOnce let their effects fire once per
	/// shot; Reset sets each of them back to true.
	/// </summary>
	private bool TouchedGoal=true;
	
	private bool NegativeBool = true;
	private bool BallNetOnce;
	
	private bool BallKickOnce = true;

	/// <summary>
	/// Static, so the run of same-side shots is counted across every ball instance; it starts at 0,
	/// which counts as the positive side.
	/// </summary>
	private static float lastDirection;
	private static int sameDirectionCount = 0;

	private AudioSource MyAudio;

	void Start () {
		MyAudio= TinyGoalieManager.Instance.GetComponent<AudioSource> ();
		transform.parent = TinyGoalieManager.Instance.GamePanel.transform;
		gameObject.name="Ball(Clone)";
		// The shooter must exist before the Reset call below, because Reset uses myPlayer.
		myPlayer = Instantiate(TinyGoalieManager.Instance.Player, transform.localPosition, Quaternion.identity) as GameObject;
		
		myPlayer.GetComponent<ShoterScript>().Target = this.gameObject;
		myPlayer.GetComponent<ShoterScript>().reset();
		
		myPlayer.transform.localPosition = this.transform.localPosition;
		myPlayer.transform.localRotation = Quaternion.identity;
		
		if (RTS_GameManager.instance.GetSelectedCityID() == 1) {
			force = 0.1f * TinyGoalieManager.Instance.Difficulty / 3;
		} else {
			force = 0.1f * TinyGoalieManager.Instance.Difficulty / 3;
		}
		
		angle = Random.Range(-(58f - TinyGoalieManager.Instance.Difficulty),60f - TinyGoalieManager.Instance.Difficulty);
		
		// Equals force * angle / 90, the same formula Reset uses; only Velocity keeps this value,
		// since Reset overwrites angle and vy.
		vy = force * angle * 2 / 180;
		
		VelocityY = new Vector2(0, force);
		
		Velocity = new Vector2(vy, 150);
		
		Reset();
	}
	
	private IEnumerator BouncingTheBall(){
		
		// Several contacts can start this coroutine, but the net sound plays once per shot.
		if(BallNetOnce){
			TinyGoalieManager.Instance.Goalie.GetComponent<PlayerControl>().PlayNetSound();
		BallNetOnce=false;		

		}

		yield return new WaitForSeconds(1.0f);
		TinyGoalieManager.Instance.PoolList.Add(gameObject);
		transform.parent = TinyGoalieManager.Instance.BallPool.transform;
		gameObject.SetActive(false);
	}

	
	void OnTriggerEnter2D(Collider2D collision) {
		
		if(collision.gameObject.tag == "Goal"&&TouchedGoal ){
			
			if(TinyGoalieManager.Instance.Score>0){
				// The penalty grows with streak and multiplier: streak 2 with Multiplication 3
				// gives AddScore(-36).
				TinyGoalieManager.Instance.AddScore(-(10+TinyGoalieManager.Instance.streak)*TinyGoalieManager.Instance.Multiplication);
			}
			TinyGoalieManager.Instance.MultiplierBarRatio=0;
			if(TinyGoalieManager.Instance.streak>0){
			TinyGoalieManager.Instance.streak--;
			}
			TinyGoalieManager.Instance.UpdatingBar();

			GetComponent<SpriteRenderer>().sprite=NoShadow;
			

			// Stops repeated trigger contacts from deducting again until Reset sets it back to
			// true.
			TouchedGoal=false;
			
			
		}
		
		if(collision.gameObject.tag == "Tiny Goalie Post"){
			MyAudio.clip=postSound;
			MyAudio.Play();
		}
	}
	
	void OnCollisionEnter2D(Collision2D collision) {
		if(collision.gameObject.tag == "Goal"){
			
			if(NegativeBool){
				TinyGoalieManager.Instance.Goalie.GetComponent<PlayerControl>().StartingDisplayNegativeScore();
				NegativeBool=false;
			}
			StartCoroutine("BouncingTheBall");
		}
		if(collision.gameObject.tag == "Tiny Goalie Boarder"){
			StartCoroutine("BouncingTheBall");
		}
	}
	
	
	public void Reset(){

		BallKickOnce=BallNetOnce=true;
		GetComponent<SpriteRenderer>().sprite=WithShadow;

		NegativeBool = true;
		
		// Captured before the ball is moved below, so the shooter is placed where the ball was, at
		// z 0.1.
		Vector3 MyTemp = this.transform.localPosition;
		MyTemp.z = 0.1f;
		// Pooled balls sit under BallPool, so the parent is changed first and the localPosition
		// set below is relative to GamePanel.
		transform.parent = TinyGoalieManager.Instance.GamePanel.transform;
		
		myPlayer.GetComponent<ShoterScript>().Target = this.gameObject;
		myPlayer.GetComponent<ShoterScript>().reset();
		myPlayer.transform.localPosition = MyTemp;
		
		if (RTS_GameManager.instance.GetSelectedCityID() == 1) {
			force = 0.1f * TinyGoalieManager.Instance.Difficulty / 3;
		} else {
			force = 0.1f * TinyGoalieManager.Instance.Difficulty / 3;
		}
		
		this.transform.localPosition = TinyGoalieManager.Instance.Position;
		
		angle = Random.Range(-(56f - TinyGoalieManager.Instance.Difficulty),60f - TinyGoalieManager.Instance.Difficulty);
		
		// Angles strictly between -12 and 12 are redrawn: 5 becomes a draw in 15..(60 -
		// Difficulty), while values from 10 to 12 go to the negative side.
		if(angle < 12 && angle > -12){
			if(angle < 10){
				angle = Random.Range(15,60f - TinyGoalieManager.Instance.Difficulty);
			}else{
				angle = Random.Range(-(56f - TinyGoalieManager.Instance.Difficulty),-15);
			}
		}
		
		// sameDirectionCount is static and shared across balls. More than 2 shots in a row to one
		// side forces the next shot to the other side.
		if(lastDirection < 0 && angle < 0){
			// Trace from lastDirection 0: positive shots move the count to 1, 2, then 3, and at 3
			// that shot gets a negative angle and the count resets; negative runs count down the
			// same way.
			sameDirectionCount--;
		}else if(lastDirection >= 0 && angle > 0){
			sameDirectionCount++;
		}else{
			sameDirectionCount = 0;
		}
		
		if(sameDirectionCount > 2){
			angle = Random.Range(-(56f - TinyGoalieManager.Instance.Difficulty),-15);
			sameDirectionCount = 0;
		}else if(sameDirectionCount < -2){
			angle = Random.Range(15,56f - TinyGoalieManager.Instance.Difficulty);
			sameDirectionCount = 0;
		}
		lastDirection = angle;
		
		// Example: Difficulty 3 gives force 0.1, and angle 45 gives vy 0.05, so VelocityY becomes
		// (0.05, 0.1).
		vy = force * angle / 90;
		
		VelocityY = new Vector2(vy, force);
		
		this.gameObject.SetActive(true);
		// Zeroing first keeps motion left over from the previous shot from adding to the new push.
		this.rigidbody2D.velocity = Vector2.zero;
		this.rigidbody2D.AddForce(Velocity);
		TouchedGoal = true;
	}
	
	
	
	void FixedUpdate () {
		
		if(transform.localPosition.x <= PositionWherePlayerShotsTheBall){
			if(BallKickOnce){
			MyAudio.clip=BallKickSound;
			MyAudio.Play();
			BallKickOnce =	false;
			}
			// Applied on every physics step while x stays at or below the threshold, so the
			// impulse keeps adding up.
			this.rigidbody2D.AddForce(VelocityY, ForceMode2D.Impulse);	
		
		}
		
		if(this.transform.position.x < -10){
			
			transform.parent = TinyGoalieManager.Instance.BallPool.transform;
			gameObject.SetActive(false);
		}

		
	}
	
	
	
}
