/*
 * Drives a falling ball or bomb. Start makes the first one the shared instance and runs
 * DropTheBalls, which eases the body toward y -9 for about a second at a rate scaled by the city.
 * A ball reaching "Ground" costs points, resets CollisonDetector's streak and destroys itself
 * after half a second. A bomb reaching "Ground" spawns a ground explosion. Touching "player" stops
 * the descent. CollisonDetector uses instance.explosion for bomb catches.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GroundHit : MonoBehaviour {
	public GameObject minusFiveParticle;
	public GameObject groundExlposion;
	public GameObject explosion;
	public GameObject leavesGround;
	public static GroundHit instance;

	void Start () 
	{
		if (!instance) 
		{
			instance = this;
		}
		StartCoroutine ("DropTheBalls");
	}
	public IEnumerator DropTheBalls()
	{
		float i = 0.0f;
		float step = 1.0f;
		// The counter grows by deltaTime, so the loop ends after about one second whatever height
		// has been reached.
		while (i <= 1f) {
			i += step * Time.deltaTime;
			// Each frame moves the body a fraction city ID × deltaTime / 10 of the remaining
			// distance, so city 5 at 60 fps moves about 0.8 percent.
			rigidbody2D.MovePosition(new Vector3(transform.position.x, 
			                                              Mathf.Lerp(transform.position.y, -9.0f, (RTS_GameManager.instance.GetSelectedCityID() * Time.deltaTime / 10)), transform.position.z) );
			// A zero-second wait resumes on the next frame.
			yield return new WaitForSeconds(0.0f);
		}
	}

	void OnTriggerEnter2D(Collider2D c)
	{
		if(gameObject.tag == "Ball" && c.gameObject.name == "Ground")
		{
			CollisonDetector.instance.PlayOneShotAudio(CollisonDetector.instance.powerDown);
			CollisonDetector.instance.counter = 0;
			Instantiate(leavesGround, gameObject.transform.position, Quaternion.identity);
			StartCoroutine("DestroyingObject");
			// This is the same penalty formula used for bombs in CollisonDetector, so city 6 costs
			// 40.
			CollisonDetector.instance.scoreToAdd = (20 * RTS_GameManager.instance.GetSelectedCityID()) / 3;
			CollisonDetector.instance.totalScore -= CollisonDetector.instance.scoreToAdd;
			GameObject tempParticle = Instantiate(minusFiveParticle, gameObject.transform.position + new Vector3(-1, 1, 0), Quaternion.identity) as GameObject;
			tempParticle.GetComponentInChildren<Text>().text = "-" + CollisonDetector.instance.scoreToAdd;
			tempParticle.GetComponent<Canvas>().worldCamera = Camera.main;
			Destroy(tempParticle, 0.5f);
			if(CollisonDetector.instance.totalScore <= 0)
			{
				CollisonDetector.instance.totalScore = 0;
				CommonUI.instance.score_txt.text = "" + CollisonDetector.instance.totalScore;
			}
			CommonUI.instance.UpdatingScore(CollisonDetector.instance.totalScore);
		}
		if(gameObject.tag == "bomb" && c.gameObject.name == "Ground")
		{
			Instantiate(groundExlposion, gameObject.transform.position, Quaternion.identity);
		}
		if(c.gameObject.name == "player")
		{
			StopCoroutine("DropTheBalls");
		}
	}

	IEnumerator DestroyingObject()
	{
		yield return new WaitForSeconds(0.5f);
		Destroy(gameObject);
	}

}
