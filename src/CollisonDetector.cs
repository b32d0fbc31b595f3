/*
 * Scores catches made by the catcher. A trigger with a "Ball" adds points scaled by the city, with
 * a 50-point bonus on every fifth ball caught without a bomb or ground hit in between. A trigger
 * with a "bomb" subtracts points, resets that streak and spawns an explosion. Either way the
 * object is knocked aside, its box collider is disabled, it is destroyed a second later, and
 * CommonUI gets the new total. GroundHit reads and changes counter, scoreToAdd and totalScore
 * through instance. Awake also sets the sprite from the team and city.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CollisonDetector : MonoBehaviour {
	public static CollisonDetector instance;
	public int totalScore;
	public int scoreToAdd;
	/// <summary>
	/// Counts the streak of caught balls. Bombs and balls hitting the ground reset it to zero.
	/// </summary>
	public int counter;
	public AudioClip character_hit;
	public AudioClip explosion;
	public AudioClip powerUp;
	public AudioClip powerDown;
	public GameObject plusFiveParticle;

	public Sprite level71;
	public Sprite level72;
	public Sprite level81;
	public Sprite level82;
	public List<Sprite> myBackgrounds = new List<Sprite>();
	private Vector2 position = new Vector2 (0, 0);

	void Awake()
	{
		if (!instance) 
		{
			instance = this;
		}
		// The object's own sprite is chosen once, as soon as it wakes.
		PlayerCustom (gameObject);
	}

	void OnTriggerEnter2D(Collider2D c)
	{

		if(c.gameObject.tag == "Ball")
		{
			counter++;
			// Integer arithmetic truncates: city 3 gives 210 / 4 = 52, and the fifth ball of a
			// streak there gives 102.
			scoreToAdd = (70 * RTS_GameManager.instance.GetSelectedCityID ()) / 4;
			if (counter == 5) 
			{
				scoreToAdd = scoreToAdd + 50;

				PlayOneShotAudio(powerUp);
				counter = 0;
			} 


			totalScore += scoreToAdd;
			GameObject tempParticle = Instantiate(plusFiveParticle, c.gameObject.transform.position + new Vector3(-1, 1, 0), Quaternion.identity) as GameObject;
			tempParticle.GetComponentInChildren<Text>().color = Color.yellow;
			tempParticle.GetComponentInChildren<Text>().text = "" + scoreToAdd;
			tempParticle.GetComponent<Canvas>().worldCamera = Camera.main;
			Destroy(tempParticle, 1.0f);

			// The knock direction follows the sign of x. Left of zero pushes (-2000, 2000), right
			// of zero pushes (2000, 2000), and exactly zero pushes straight up with 4000.
			float xPosition = c.transform.position.x;
			if(xPosition < 0.0f){
				c.GetComponent<BoxCollider2D>().enabled = false;
				c.rigidbody2D.AddForce((-Vector2.right + Vector2.up) * 2.0f * 1000);
			}
			else if(xPosition > 0.0f){
				c.GetComponent<BoxCollider2D>().enabled = false;
				c.rigidbody2D.AddForce((Vector2.right + Vector2.up) * 2.0f * 1000);
			}
			else if(xPosition == 0.0f){
				c.GetComponent<BoxCollider2D>().enabled = false;
				c.rigidbody2D.AddForce((Vector2.up) * 4.0f * 1000);
			}

			PlayOneShotAudio(character_hit);
			CommonUI.instance.UpdatingScore(totalScore);
			Destroy(c.gameObject, 1.0f);
		}

		else if(c.gameObject.tag == "bomb")
		{
			counter = 0;
			// The penalty for city 3 is 60 / 3 = 20.
			scoreToAdd = (20 * RTS_GameManager.instance.GetSelectedCityID()) / 3;
			totalScore -= scoreToAdd;
			GameObject tempParticle = Instantiate(plusFiveParticle, c.gameObject.transform.position + new Vector3(-1, 1, 0), Quaternion.identity) as GameObject;
			Instantiate(GroundHit.instance.explosion, c.transform.position, Quaternion.identity);
			tempParticle.GetComponentInChildren<Text>().text = "-" + scoreToAdd;
			tempParticle.GetComponent<Canvas>().worldCamera = Camera.main;
			Destroy(tempParticle, 1.0f);

			float xPosition = c.transform.position.x;
			if(xPosition < 0.0f){
				c.GetComponent<BoxCollider2D>().enabled = false;
				c.rigidbody2D.AddForce((-Vector2.right + Vector2.up) * 2.0f * 1000);
			}
			else if(xPosition > 0.0f){
				c.GetComponent<BoxCollider2D>().enabled = false;
				c.rigidbody2D.AddForce((Vector2.right + Vector2.up) * 2.0f * 1000);
			}
			else if(xPosition == 0.0f){
				c.GetComponent<BoxCollider2D>().enabled = false;
				c.rigidbody2D.AddForce((Vector2.up) * 4.0f * 1000);
			}
			PlayOneShotAudio(explosion);
			CommonUI.instance.UpdatingScore(totalScore);
			// The clamp runs after UpdatingScore has received the negative total, so the label is
			// rewritten here with 0.
			if (instance.totalScore <= 0) 
			{
				instance.totalScore = 0;
				CommonUI.instance.score_txt.text = "" + instance.totalScore;
			}
			Destroy(c.gameObject, 1.0f);
		}
	}

	public void PlayOneShotAudio(AudioClip sound)
	{
		audio.PlayOneShot(sound);
	}

	public void PlayerCustom (GameObject player)
	{
		// Cities 7 and 8 have a sprite per team. Other cities index myBackgrounds by ID minus one,
		// so myBackgrounds needs an entry for each such city.
		if (RTS_GameManager.instance.teamID == 1 && RTS_GameManager.instance.GetSelectedCityID () == 7) {
			player.GetComponent<SpriteRenderer> ().sprite = level71;
		} else if (RTS_GameManager.instance.teamID == 2 && RTS_GameManager.instance.GetSelectedCityID () == 7) {
			player.GetComponent<SpriteRenderer> ().sprite = level72;
		}  else if (RTS_GameManager.instance.teamID == 1 && RTS_GameManager.instance.GetSelectedCityID () == 8) {
			player.GetComponent<SpriteRenderer> ().sprite = level81;
		}  else if (RTS_GameManager.instance.teamID == 2 && RTS_GameManager.instance.GetSelectedCityID () == 8) {
			player.GetComponent<SpriteRenderer> ().sprite = level82;
		} else {
			player.GetComponent<SpriteRenderer>().sprite = myBackgrounds[RTS_GameManager.instance.GetSelectedCityID() - 1];
		}
	}
}
