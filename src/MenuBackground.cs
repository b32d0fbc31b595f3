/*
 * On Android, keeps the background at unit scale for 1280x720 and 1920x1080 screens and stretches
 * it otherwise.
 */
using UnityEngine;

public class MenuBackground : MonoBehaviour {

	//Sets the background scale
	void Start(){
		if(Application.platform == RuntimePlatform.Android){
			if((Screen.width == 1280 && Screen.height == 720) || (Screen.width == 1920 && Screen.height == 1080)){
				gameObject.transform.localScale = new Vector3(1f,1f,1f);
			}
			else{
				gameObject.transform.localScale = new Vector3 (1.1f,1.2f,1f);
			}
		}
		
	}
}
