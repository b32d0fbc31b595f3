/*
 * Flashes the goal: StartChanging shows the On sprite, and half a second later the coroutine
 * restores Normal and stops.
 */
using UnityEngine;
using System.Collections;

public class GoalScript : MonoBehaviour {

	public Sprite Normal;
	public Sprite On;
	
	public void StartChanging(){
		StartCoroutine("Changing");
	}

	private IEnumerator Changing(){
		GetComponent<SpriteRenderer>().sprite = On;
		
		while(GetComponent<SpriteRenderer>().sprite == On){
			yield return new WaitForSeconds(0.5f);
			GetComponent<SpriteRenderer>().sprite = Normal;
		}
	}
}
