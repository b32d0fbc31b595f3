/*
 * Restarts a fade-in on the MySprite object: it can swap in a new sprite first, then sets the
 * Animator's FadeIn flag and clears it one second later through FadeOut.
 */
using UnityEngine;

public class FadingInScript : MonoBehaviour {

	public GameObject MySprite;

	void Start () {
		reset();
	}
	
	public void reset (Sprite sprite = null) {

		if (sprite != null)	{
			MySprite.GetComponent<SpriteRenderer>().sprite = sprite;
		}

		Color c = MySprite.GetComponent<SpriteRenderer>().color;
		c.a = 0.0f;

		if (MySprite.GetComponent<Animator> ())	{
			MySprite.GetComponent<Animator>().SetBool ("FadeIn",true);
			// Invoke finds FadeOut by its name, so renaming that method silently stops the flag
			// from being cleared.
			Invoke ("FadeOut",1f);
		} else {
			Debug.Log ("No Animation Found");
		}

	}

	void FadeOut () {

		if (MySprite.GetComponent<Animator> ())	{
			MySprite.GetComponent<Animator>().SetBool ("FadeIn",false);
		}
		
	}
	
}
