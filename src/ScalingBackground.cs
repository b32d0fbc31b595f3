/*
 * Sets the object's local scale and position at start on Android and iPhone; any other platform
 * keeps the values set in the scene.
 */
using UnityEngine;

public class ScalingBackground : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		if (Application.platform == RuntimePlatform.Android)
		{
			gameObject.transform.localScale = new Vector3 (2.0f, 2.0f , 2.0f);
			gameObject.transform.localPosition = new Vector3 (-1.0f, 94.0f , 0.0f);
		}else if (Application.platform == RuntimePlatform.IPhonePlayer){
			gameObject.transform.localScale = new Vector3 (2.354066f , 2.354066f , 2.354066f);
			gameObject.transform.localPosition = new Vector3 (-1.0f, 130.0f , 0.0f);
			
		}
	}
}
