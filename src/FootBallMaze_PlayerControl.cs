/*
 * Drives the ball: drags over a screen-width threshold become lane changes, jumps or slams, and
 * Controls can wire the same moves to TouchKit swipes instead. Each frame the ball spins at the
 * current city's speed and gets extra downward force while airborne. Trigger contacts report
 * coins, balloons and crashes to FootballMaze_Controller, and ground contact re-enables jumping.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class FootBallMaze_PlayerControl : MonoBehaviour {

	float RightLeftDistance;
	float UpDownDistance;

	public Text Debugger;
	
	public static FootBallMaze_PlayerControl instance;
	public FootballMaze_Controller control;
	public Transform movePosition;
	public bool swipingHorizontal;
	public bool swipingVertical;
	public float speed;
	public float DistanceForActionOf100=10f;


	/// <summary>
	/// First is where the current touch started; DragArmed lets each touch trigger at most one
	/// move.
	/// </summary>
	Vector2 First = new Vector2();
	Vector2 Current = new Vector2();
	bool TouchBegin = true;
	bool DragArmed=true;

	/// <summary>
	/// Three lanes filled in Awake; currentPosition indexes them and starts on the middle lane
	/// (index 1).
	/// </summary>
	public List<Vector3> positions = new List<Vector3>();
	public int currentPosition = 1;
	
	bool canSlide=true;
	bool isGrounded = true;

	private void Awake()
	{
		positions.Add(new Vector3(-4f, 1.5f, -7f));
		positions.Add(new Vector3( 0f, 1.5f, -7f));
		positions.Add(new Vector3( 4f, 1.5f, -7f));

	}

	void Start () {
		// The setting is a percentage of screen width, capped at 50, then turned into pixels.
		// Example: 10 on a 1080-pixel-wide screen gives 108.
		if (DistanceForActionOf100 > 50f)	{
			DistanceForActionOf100 = 50f;
		}

		if (!instance) {
			instance = this;
		}
		speed = 1f;
		DistanceForActionOf100 = (DistanceForActionOf100 / 100f) * Screen.width;
	}

	

	/// <summary>
	/// The lane index rises before the glide, so a swipe during a move aims one lane further; it
	/// stops at lane 2. With step 2, i passes 1 after about 0.5 s. The Lerp factor i*2 reaches 1 at
	/// about 0.25 s, and each frame lerps from the current x, so the move eases in.
	/// </summary>
	public IEnumerator MoveRight() {
		if (currentPosition >= 2) {

		} else {
			float i = 0.0f;
    		float step = 2.0f;
			currentPosition++;

			while (i <= 1.0f) {
				i += step * Time.deltaTime;
				GetComponent<Rigidbody>().MovePosition (new Vector3 (Mathf.Lerp (transform.position.x,
				                                         positions [currentPosition].x, i * 2f),
				                                     transform.position.y,
				                                     positions [currentPosition].z));
				// A zero-second wait just resumes the loop on the next frame.
				yield return new WaitForSeconds(0.0f);
			}
			swipingHorizontal = false;
		}
		
	}
	
	/// <summary>
	/// Mirror of MoveRight: lowers the lane index, stopping at 0, then glides to that lane's x and
	/// z.
	/// </summary>
	public IEnumerator MoveLeft() {
		if (currentPosition <= 0) {
			
		} else {			
			float i = 0.0f;
    		float step = 2.0f;
			currentPosition--;

			while (i <= 1.0f) {
				i += step * Time.deltaTime;
				GetComponent<Rigidbody>().MovePosition (new Vector3 (Mathf.Lerp (transform.position.x,
				                                         positions [currentPosition].x, i * 2f),
				                                     transform.position.y,
				                                     positions [currentPosition].z));
				yield return new WaitForSeconds(0.0f);
			}
			swipingHorizontal = false;
		}
		
		
	}

	/// <summary>
	/// A jump starts only from the ground. It also allows a slam (MoveDown) until the ball lands
	/// again.
	/// </summary>
	public IEnumerator MoveUp() {

		if (isGrounded) {
			GetComponent<Rigidbody>().velocity = new Vector3 (0,20,0);
			isGrounded = false;
			canSlide = true;
			yield return new WaitForSeconds(0.0f);
		}
		
	}

	/// <summary>
	/// On the ground a down move only blocks further slams; in the air it sets a -40 vertical
	/// velocity.
	/// </summary>
	public IEnumerator MoveDown() {

		if (isGrounded)	{
			canSlide = false;
		} else {
			canSlide = true;
			transform.Rotate (-90,transform.rotation.y,transform.rotation.z);
			GetComponent<Rigidbody>().velocity =  new Vector3 (0,-40,0);
			transform.Rotate (90,transform.rotation.y,transform.rotation.z);
			yield return new WaitForSeconds(0.0f);
		}
		


	}


	public void Controls () {

		TKSwipeRecognizer swipeRecognizer = new TKSwipeRecognizer( TKSwipeDirection.Horizontal );
		swipeRecognizer.gestureRecognizedEvent += ( r ) => {
			if( r.completedSwipeDirection == TKSwipeDirection.Left )
			{
				// StopCoroutine with a string only stops coroutines that were started by name,
				// which is why every move is started by name.
				StopCoroutine ("MoveLeft");
				StopCoroutine ("MoveRight");
				StartCoroutine ("MoveLeft");
			}
			
			if( r.completedSwipeDirection == TKSwipeDirection.Right )
			{
				StopCoroutine ("MoveLeft");
				StopCoroutine ("MoveRight");
				StartCoroutine ("MoveRight");
			}
			

		};
		TouchKit.addGestureRecognizer( swipeRecognizer );

		TKSwipeRecognizer swipeRecognizerVertical = new TKSwipeRecognizer( TKSwipeDirection.Vertical );
		swipeRecognizerVertical.gestureRecognizedEvent += ( r ) => {
			if( r.completedSwipeDirection == TKSwipeDirection.Up )
			{
					StopCoroutine ("MoveUp");
					StopCoroutine ("MoveDown");
					StartCoroutine ("MoveUp");

			}
			
			// A slam is accepted only while canSlide is set, that is, after a jump and before
			// landing.
			if( r.completedSwipeDirection == TKSwipeDirection.Down && canSlide)
			{
					StopCoroutine ("MoveUp");
					StartCoroutine ("MoveDown");
			}
			
		};
		TouchKit.addGestureRecognizer( swipeRecognizerVertical );

	
	}

	void CoutDebug(string s) {
		if (Debugger != null) {
			Debugger.text += s;
		}
	}
	/// <summary>
	/// Records the touch start and re-arms the drag for this touch.
	/// </summary>
	public void BeginDrag () {
				DragArmed = true;
				First = Input.GetTouch(0).position;


		
	}

	public void OnDrag () {
			Current = Input.GetTouch(0).position;
			CoutDebug (TouchBegin.ToString());
			// Fires once per touch: DragArmed is cleared until the next BeginDrag.
			if (Vector2.Distance (First, Current) > DistanceForActionOf100 && DragArmed) {
				CoutDebug ("D");
				DetectingDirection (First, Current);
				DragArmed = false;
			}

	
	}

	/// <summary>
	/// The larger absolute difference between the two points picks the axis, and vertical wins only
	/// when strictly larger. Example: from (100,100) to (130,200), dx is 30 and dy is 100, so Up.
	/// Any horizontal result that is not right is treated as left.
	/// </summary>
	void DetectingDirection (Vector2 FirstVector, Vector2 SecondVector)	{
		
		bool right = false;
		bool left = false;
		bool up =false;
		bool down = false;
		RightLeftDistance = 0;
		UpDownDistance = 0;
		




		// Take the subtraction's result like --ve or +ve
		if(SecondVector.x - FirstVector.x > 0) {
			RightLeftDistance = Mathf.Abs (SecondVector.x - FirstVector.x);
			right = true;
			
			
		}
		else if(SecondVector.x - FirstVector.x < 0) {
			RightLeftDistance = Mathf.Abs (SecondVector.x - FirstVector.x);
			left = true;
		}
		
		
		if(SecondVector.y - FirstVector.y> 0 ) {
			UpDownDistance = Mathf.Abs (SecondVector.y - FirstVector.y);
			up = true;
			
		}
		else if (SecondVector.y - FirstVector.y < 0){
			UpDownDistance = Mathf.Abs (SecondVector.y - FirstVector.y);
			down = true;
		}
		
		// Will find the greater distance 
		if(UpDownDistance > RightLeftDistance) {
			// Activate up or  down animations
			if(up == true)
			{
				CoutDebug("Up");
				StopCoroutine ("MoveUp");
				StopCoroutine ("MoveDown");
				StartCoroutine ("MoveUp");
			}
			else {
				CoutDebug("Down");
				if (canSlide) {
				StopCoroutine ("MoveUp");	
				StartCoroutine ("MoveDown");
				}
			}
			
		}else {
			
			if(right == true) {
				CoutDebug("Right");
				StopCoroutine ("MoveLeft");
				StopCoroutine ("MoveRight");
				StartCoroutine ("MoveRight");
				
			}else {
				CoutDebug("Left");
				StopCoroutine ("MoveLeft");
				StopCoroutine ("MoveRight");
				StartCoroutine ("MoveLeft");
			}
			
			
		}
		
		
	}
	
	
	/// <summary>
	/// On the first frame of a touch BeginDrag runs and OnDrag also runs at zero distance; lifting
	/// every finger re-arms TouchBegin.
	/// </summary>
	void Update () {
		if (Input.touchCount > 0 && TouchBegin )	{
					BeginDrag ();
					TouchBegin = false;
					
				} else if (Input.touchCount == 0) {
					TouchBegin = true;
				}
				
				if (!TouchBegin && Input.touchCount > 0 ) {
					OnDrag ();
				}



		if (!FootballMaze_Controller.instance.isGameOver)	{
			// cities_RM is indexed by city ID minus one, so ID 1 reads entry 0.
			transform.Rotate (FootballMaze_Controller.instance.cities_RM[RTS_GameManager.instance.GetSelectedCityID()-1].objectSpeed * Time.deltaTime,0,0);	// rotation

			// Near the top of a jump, where speed is at most 6, a downward force shortens the hang
			// time.
			if (GetComponent<Rigidbody>().velocity.magnitude <= 6f && !isGrounded) 	{
				GetComponent<Rigidbody>().AddForce (-Vector3.up * 100);
			}
		}
		


	}

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "coin") {

			FootballMaze_Controller.instance.CoinCollected ();
			Destroy (other.gameObject);
		
		} else if (other.gameObject.tag == "baloon") {
			FootballMaze_Controller.instance.BalloonCollected ();
			Destroy (other.gameObject);
		}

		if (other.gameObject.tag == "block" || other.gameObject.tag == "corner") {
			// The final score is read back by parsing the score text shown on screen.
			CommonUI.instance.OpenEndPopup( int.Parse(CommonUI.instance.score_txt.text) );
			FootballMaze_Controller.instance.GameOver ();
		}		
	}

	void OnCollisionEnter(Collision other)	{

		// Only an object named groundCollider counts as landing.
		if (other.gameObject.name == "groundCollider")	{
			isGrounded = true;
			canSlide = false;
		}		
	}

}
