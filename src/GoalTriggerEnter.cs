/*
 * Awards a goal when an object tagged ball enters this trigger: it stops the controller's clock,
 * adds goalValue to the timer-based score once per kick, turns the kick's dot green and adds the
 * score to the on-screen total. A trigger worth 150 also spawns the hit effect, plays its sound
 * and hides its own sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GoalTriggerEnter : MonoBehaviour {
	public static GoalTriggerEnter instance;
	
	/// <summary>
	/// Objects whose names, when hit by the ball, stop its curve forces; FreeKickSwipe_ reads this
	/// list through instance.
	/// </summary>
	public List<GameObject> goalScoreToAdd;
	
	GameObject tempSoundObj;
	public int goalValue;
	
	// Use this for initialization
	void Start () {
		if (!instance)
			instance = this;
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag == "ball") {
			FreeKick_Controller.instance.StopCoroutine("StartSeconds");
			FreeKick_Controller.instance.StopCoroutine("StartMilliseconds");
			if (FreeKick_Controller.instance.oneScore)
			{
				FreeKick_Controller.instance.score = FreeKick_Controller.instance.score + goalValue;
				Scorred();
				FreeKick_Controller.instance.oneScore = false;
				if (goalValue == 150) {
					Instantiate(FreeKick_Controller.instance.hit, transform.position, Quaternion.identity);
					FreeKick_Controller.instance.PlayOneShotAudio(FreeKick_Controller.instance.hitTheTarget);
					gameObject.GetComponent<SpriteRenderer>().enabled = false;
				}
			}
		}
	}

	void Scorred () {
		FreeKick_Controller.instance.goal = 1;
		FreeKick_Controller.instance.DotsArray[FreeKick_Controller.instance.gameCounter - 1].GetComponent<Image>().color = new Color32(0, 162, 4, 255);
		FreeKick_Controller.instance.PlayOneShotAudio(FreeKick_Controller.instance.goalSound);
        CommonUI.instance.score_txt.text = (int.Parse(CommonUI.instance.score_txt.text) + FreeKick_Controller.instance.score).ToString();
    }

}
