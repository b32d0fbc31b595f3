/*
 * Turns a mouse drag on the ball into a kick. A press records the start point on the ball's depth
 * plane and starts coroutines that sample the cursor into positions, time the drag in TimeTaken
 * and pick a curve side. On release, StraightLine measures how far the drag strays from the
 * start-to-end line: past 1 unit the kick is curved and a coroutine keeps pushing sideways and
 * toward goalPos, otherwise a straight impulse scales with the upward drag. ReturnBall then
 * settles the attempt with FreeKick_Controller and either ends the game or resets ball and target.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class FreeKickSwipe_ : MonoBehaviour {
	public static FreeKickSwipe_ instance;

	/// <summary>
	/// Cursor samples of the current drag in world space, cleared on each press and read by
	/// OnMouseUp and StraightLine.
	/// </summary>
	public List<Vector3> positions;
	/// <summary>
	/// Gates the kick logic on press and release; cleared when a kick fires and set again by
	/// ReturnBall only when more kicks remain.
	/// </summary>
	public bool canShoot = true;
	private Vector3 footballPos;
	private Vector3 startPos;
	private Vector3 endPos;
	private Vector3 mouse; 
	private Vector3 currentPos;
	/// <summary>
	/// Whole samples with the smallest and largest x; their x is then remapped in place into a
	/// curve strength.
	/// </summary>
	private Vector3 min;
	private Vector3 max;
	private float power;
	/// <summary>
	/// Starts at 1 on press and rises by 0.01 per wait of at least 0.01 s while held, so longer
	/// drags weaken the curved kick's impulses.
	/// </summary>
	private float TimeTaken = 1;
	private float trailTime;
	
	public bool isCurved;
	/// <summary>
	/// CheckTheCurve sets exactly one of these, choosing which extreme point and which side force a
	/// curved kick uses.
	/// </summary>
	public bool curveRight;
	public bool curveLeft;
	public bool straight;
	public bool isKickedPlayer;
	public bool once = true;

	SphereCollider sphere;
	GameObject tempSounds;

	void Start () {
		if (!instance)
			instance = this;
		// Restores normal time so WaitForSeconds delays and physics run at full speed.
		Time.timeScale = 1;
		// Setting gravity
		Physics.gravity = new Vector3(0, -20.0F, 0);
		// Local start position and trail time, restored by ReturnBall after every kick.
		footballPos = transform.localPosition;
		trailTime = gameObject.GetComponent<TrailRenderer> ().time;
		positions = new List<Vector3>();
	}

	void OnMouseDown () {
		if (canShoot) {
			// Getting the mouse position when mouse button is pressed
			startPos = Input.mousePosition;
			// Depth from camera to ball, so ScreenToWorldPoint lands on the ball's plane; every
			// cursor conversion here uses the same depth.
			startPos.z = transform.position.z - Camera.main.transform.position.z;
			startPos = Camera.main.ScreenToWorldPoint(startPos);
			positions.Clear();
			// Restarting at 1 rather than 0 keeps the divisions by TimeTaken in OnMouseUp starting
			// from 1.
			TimeTaken = 1;
			// Started by name so StopCoroutine with the same string can end them on release.
			StartCoroutine("UpdatePosition");
			StartCoroutine("TimeEstablished");
			// The curve direction is sampled once a kick; ReturnBall sets once again.
			if (once) {
				StartCoroutine("CheckTheCurve");
				once = false;
			}
		}
	}

	/// <summary>
	/// The sound, collider and physics changes below run on every release, even when canShoot is
	/// false.
	/// </summary>
	void OnMouseUp () {
		// Sound
		Camera.main.audio.clip = FreeKick_Controller.instance.ballShotSound;
		Camera.main.audio.Play ();
		// Collider size
		GetComponent<SphereCollider> ().radius = 0.5f;
		// Hands the ball to physics so the impulses below move it.
		rigidbody.isKinematic = false;
		// Freezes TimeTaken at the drag's length; it stays positive, which keeps the curve loops
		// running until stopped.
		StopCoroutine ("TimeEstablished");
		// Trail render
		gameObject.GetComponent<TrailRenderer> ().enabled = true;
		if (canShoot) {
			// Getting the mouse position after mouse button release
			endPos = Input.mousePosition;
			endPos.z = transform.position.z - Camera.main.transform.position.z;
			endPos = Camera.main.ScreenToWorldPoint (endPos);
			// Calculating the force
			Vector3 dir = endPos - startPos;
			dir = new Vector3 (dir.x, dir.y, 0.5f); 
			// Straight-kick strength is the upward drag distance; a downward drag gives a negative
			// value and no straight kick.
			power = endPos.y - startPos.y;
			// Forward part is 3.5 times the drag's length, so the kick points mostly at goal: a
			// drag of (1, 2) gives z = 3.5 × √5.25 ≈ 8.02 and normalizes to about (0.12, 0.24,
			// 0.96).
			dir.z = dir.magnitude * 3.5F;
			dir.Normalize ();
			// Seeded with the first sample; ties on the smallest x take the later sample.
			min.x = positions [0].x;
			max.x = positions [0].x;
			for (int i = 0; i < positions.Count; i++) {
				if (positions [i].x <= min.x) {
					min = positions [i];
				}
				if (positions [i].x > max.x) {
					max = positions [i];
				}
				if (currentPos.z < 0) {
					currentPos.z = 0;
					canShoot = false;
				}
			}
			// Rightmost x becomes a factor in [0.5, 4]: x = 3 gives 1 + (3 − 2)·3/3 = 2, x = 6
			// gives 1 + 2 = 3, and x = 1.5 gives 1 − 1 = 0, clamped to 0.5.
			float maxTest = Mathf.Clamp (max.x, 0.5f, 1.0f);
			maxTest += (max.x - 2) * 3 / max.x;
			maxTest = Mathf.Clamp (maxTest, 0.5f, 4f);
			max.x = maxTest;
			// Mirror for the leftmost x into [−4, 0.5]: x = −3 gives −1 − (−3 + 2)·3/(−3) = −2.
			float minTest = Mathf.Clamp (min.x, -1.0f, .5f);
			minTest -= (min.x - (-2)) * 3 / min.x;
			minTest = Mathf.Clamp (minTest, -4.0f, 0.5f);
			min.x = minTest;
			// Finding out if the ball is curved or straight
			float test = StraightLine ();
			// StraightLine never returns less than 1, so a drag with no sample more than 1 unit
			// off the line takes the straight branch.
			if (test > 1.0f) {
				if (curveRight) {
					// Curved power is half the rise from the press to the rightmost sample, not to
					// the release point.
					power = (max.y - startPos.y) / 2;
					dir = max - startPos;
					// Lift is fixed at 0.5 and sideways reach capped at 1.
					dir = new Vector3(dir.x, 0.5f, dir.z);
					if (dir.x > 1.0f)
						dir = new Vector3(1.0f, 0.5f, dir.z);
					// This impulse and the forward push below are divided by TimeTaken, so a drag
					// held until TimeTaken is 2 halves them; the upward impulse is not divided.
					rigidbody.AddForce (dir * (power * 3) / TimeTaken, ForceMode.Impulse);
					rigidbody.AddForce (Vector3.forward * 5 / 2.0f / TimeTaken, ForceMode.Impulse);
					rigidbody.AddForce (Vector3.up * (power * 1.5f), ForceMode.Impulse);
					// A right-curving kick is then bent back left and pulled toward goalPos each
					// frame.
					StartCoroutine ("ForceLeft");
				}
				if (curveLeft) {
					power = (min.y - startPos.y) / 2;
					dir = min - startPos;
					dir = new Vector3 (dir.x, 0.5f, dir.z);
					if (dir.x < -1.0f)
						dir = new Vector3 (-1.0f, 0.5f, dir.z);
					rigidbody.AddForce (dir * (power * 3) / TimeTaken, ForceMode.Impulse);
					rigidbody.AddForce (Vector3.forward * 5 / 2.0f / TimeTaken, ForceMode.Impulse);
					rigidbody.AddForce (Vector3.up * (power * 1.5f), ForceMode.Impulse);
					StartCoroutine ("ForceRight");
				}
			} else {
				// A straight kick needs an upward drag, and it hides the controller's arrow if
				// shown.
				if (power > 0) {
					rigidbody.AddForce (dir * (power * 3), ForceMode.Impulse);
					if (FreeKick_Controller.instance.Arrow.activeSelf) {
						FreeKick_Controller.instance.Arrow.SetActive (false);
					}
				}
			}
            // Sampling stops here; with canShoot false, clicks are ignored until ReturnBall
            // re-arms it.
            StopCoroutine("UpdatePosition"); 
            canShoot = false;
			StartCoroutine (ReturnBall ());
        }
	}

	#region Timer

	IEnumerator TimeEstablished () {
		// TimeTaken stays above 0, so this loop and the curve loops below end only when stopped.
		while (TimeTaken >= 0) {
			TimeTaken+=0.01f;
			yield return new WaitForSeconds (.01f);
		}
	}

	#endregion

	#region straightLine

	/// <summary>
	/// Largest perpendicular distance from any sample to the press-release line, floored at 1:
	/// press (0,0) and release (2,2) give slope 1 and intercept 0, and a sample at (0,2) lies |0 −
	/// 2 + 0|/√2 ≈ 1.41 away, so the kick is curved.
	/// </summary>
	float StraightLine () {
		float lineSlope = (startPos.y - endPos.y) / (startPos.x - endPos.x);
		float lineIntercept = startPos.y - lineSlope * startPos.x;
		float dis = 1.0f;
		for (int i = 0; i < positions.Count; i++) {
			float temp = CalculateDistanceBetweenLineAndAPoint (positions [i], lineSlope, lineIntercept);
			if (dis < temp)
				dis = temp;
		}
		return dis;
	}

	/// <summary>
	/// Distance from a point to the line y = s·x + b; z is ignored.
	/// </summary>
	float CalculateDistanceBetweenLineAndAPoint(Vector3 po, float s, float b) {
		return Mathf.Abs(s * po.x - po.y + b) / Mathf.Sqrt(Mathf.Pow(s, 2) + 1);
	}

	#endregion

	/// <summary>
	/// Samples the cursor, yields, then restarts itself by name, so one
	/// StopCoroutine("UpdatePosition") ends the chain.
	/// </summary>
	IEnumerator UpdatePosition () {
		currentPos = Input.mousePosition;
		currentPos.z = transform.position.z - Camera.main.transform.position.z;
		currentPos = Camera.main.ScreenToWorldPoint(currentPos);
		positions.Add (currentPos);
		yield return new WaitForSeconds (0);
		StartCoroutine ("UpdatePosition");
	}

	/// <summary>
	/// Each frame adds a small leftward force and a pull that grows with the ball's distance from
	/// goalPos.
	/// </summary>
	IEnumerator ForceLeft () {
		yield return new WaitForSeconds (0.00f);
		while (TimeTaken > 0) {
			rigidbody.AddForce(Vector3.left * 0.5f); 
			rigidbody.AddForce(FreeKick_Controller.instance.goalPos.transform.position - transform.position); 
			yield return new WaitForSeconds (0.00f);
		}
	}
	
	/// <summary>
	/// Mirror of ForceLeft for kicks curving left.
	/// </summary>
	IEnumerator ForceRight () {
		yield return new WaitForSeconds (0.00f);
		while (TimeTaken > 0) {
			rigidbody.AddForce(Vector3.right * 0.5f); 
			rigidbody.AddForce(FreeKick_Controller.instance.goalPos.transform.position - transform.position); 
			yield return new WaitForSeconds (0.00f);
		}
	}

	
	/// <summary>
	/// Checks the cursor's side of the press point after 0.01 s and again 0.2 s later; the later
	/// check wins, x exactly equal counts as right, and a release in between fires with the first
	/// guess.
	/// </summary>
	IEnumerator CheckTheCurve () {
		yield return new WaitForSeconds (0.01f);
		Vector3 cursor = Input.mousePosition;
		cursor.z = transform.position.z - Camera.main.transform.position.z;
		cursor = Camera.main.ScreenToWorldPoint (cursor);
		float myX= cursor.x - startPos.x;
		if (myX<0) {
			curveLeft = true;
			curveRight = false;
		} else {
			curveLeft=false;
			curveRight=true;
		}
		yield return new WaitForSeconds (0.2f);
		cursor = Input.mousePosition;
		cursor.z = transform.position.z - Camera.main.transform.position.z;
		cursor = Camera.main.ScreenToWorldPoint (cursor);
		myX= cursor.x - startPos.x;
		if ( myX<0 )
		{ 
			curveLeft = true;
			curveRight = false;
		}else
		{ 
			curveLeft=false;
			curveRight=true;
		}
	}

	IEnumerator ReturnBall () {
		// The ball flies for 1.9 s before the attempt is settled and the curve forces end.
		yield return new WaitForSeconds (1.9f);
		StopCoroutine ("ForceLeft");
		StopCoroutine ("ForceRight");
		FreeKick_Controller.instance.oneScore = true;
		FreeKick_Controller.instance.target.GetComponent<BoxCollider> ().enabled = true;
		// Restarts the kick clock at 8 seconds and 100 hundredths.
		FreeKick_Controller.instance.freeKickSeconds = 8;
		FreeKick_Controller.instance.StartCoroutine ("StartSeconds");
		FreeKick_Controller.instance.freeKickMilliSeconds = 100;
		// goal still 0 means no trigger scored this kick, so its dot, at gameCounter − 1, turns
		// red.
		if (FreeKick_Controller.instance.goal == 0) {
			FreeKick_Controller.instance.PlayOneShotAudio(FreeKick_Controller.instance.missedSound);
			FreeKick_Controller.instance.DotsArray[FreeKick_Controller.instance.gameCounter - 1].GetComponent<Image>().color = new Color32(240, 0, 0, 255);
		}
		// Past the fifth dot the game ends with the on-screen score; otherwise a new football
		// clone and target are spawned and gameCounter advances.
		if (FreeKick_Controller.instance.gameCounter > 4)
		{
            CommonUI.instance.OpenEndPopup(int.Parse(CommonUI.instance.score_txt.text));
			FreeKick_Controller.instance.StopCoroutine("StartMilliseconds");
			Destroy (GameObject.Find ("Football(Clone)"));
		} else {
			Destroy(GameObject.Find("Football(Clone)"));
			Destroy(GameObject.Find("target(Clone)").gameObject);
			gameObject.GetComponent<TrailRenderer>().enabled = false;
			transform.position = new Vector3(1, -0.15f, FreeKick_Controller.instance.distance);
			FreeKick_Controller.instance.footballClone = Instantiate(FreeKick_Controller.instance.football, new Vector3(0, -0.37f, FreeKick_Controller.instance.distance), Quaternion.identity) as GameObject;
			FreeKick_Controller.instance.GenerateTarget();
			FreeKick_Controller.instance.gameCounter += 1;
			canShoot = true;
		}
		// Reset after either branch so the next kick counts as a miss until GoalTriggerEnter sets
		// goal again.
		FreeKick_Controller.instance.goal = 0;
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		transform.localPosition = footballPos;
		gameObject.GetComponent<TrailRenderer>().time = trailTime;
		// Lets the next press sample the curve side again.
		once = true;
		FreeKick_Controller.instance.goals.SetActive (true);
	}

    void OnCollisionEnter(Collision other){
		// Hitting the crowd, the frame or a keeper stops the curve forces and shortens the trail
		// by 1 s, as do the objects listed below.
		if (other.gameObject.name == "Crowd" || other.gameObject.name == "Goalpost" || other.gameObject.name == "Keeper 2(Clone)" || other.gameObject.name == "goalKeeper")
		{
			StopCoroutine ("ForceLeft");
			StopCoroutine ("ForceRight");
			gameObject.GetComponent<TrailRenderer>().time -= 1.0f;
		}

		for (int i=0; i<GoalTriggerEnter.instance.goalScoreToAdd.Count; i++)
		{
			if (other.gameObject.name == GoalTriggerEnter.instance.goalScoreToAdd [i].name )
			{
				StopCoroutine ("ForceLeft");
				StopCoroutine ("ForceRight");
				gameObject.GetComponent<TrailRenderer>().time -= 1.0f;
			}
		}
		// Posts and bar play their hit sound; the keeper clone plays a body-hit sound below.
		if (other.gameObject.name == "LPost" || other.gameObject.name == "RPost" || other.gameObject.name == "Bar")
		{
			FreeKick_Controller.instance.PlayOneShotAudio(FreeKick_Controller.instance.postHitSound);
		}
		if (other.gameObject.name == "Keeper 2(Clone)")
		{
			FreeKick_Controller.instance.PlayOneShotAudio(FreeKick_Controller.instance.bodyHitSound);
		}
	}
}
