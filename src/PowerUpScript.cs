/*
 * Shows a power-up on GamePanel for five seconds. reset activates it, labels it with the next
 * multiplier value and starts TimerToDestroy, which afterwards parks it under pool and deactivates
 * it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PowerUpScript : MonoBehaviour {
	public Sprite DisplayS;
	public GameObject pool;
	public GameObject GamePanel;
	public GameObject Graphics;
	public Text PowerUpText;
	
	// Use this for initialization
	void Start () {
		Graphics.GetComponent<SpriteRenderer> ().sprite = DisplayS;
	}
	
	public void reset()
	{	
		gameObject.SetActive(true);
		// Shows the value the pickup will give, one above the current Multiplication.
		PowerUpText.text = "X"+(TinyGoalieManager.Instance.Multiplication+1);
		transform.SetParent(GamePanel.transform);
		StartCoroutine("TimerToDestroy");
	}
	
	IEnumerator TimerToDestroy ()
	{
		print("Entered Timere");
		yield return new WaitForSeconds(5);
		print("Finished");
		transform.SetParent(pool.transform);
		gameObject.SetActive(false);
	}
}
