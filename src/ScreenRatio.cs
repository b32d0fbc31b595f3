/*
 * Stores the width-to-height ratio at Start. isiPad is true when that ratio formats as 1.33, the
 * 4:3 shape.
 */
using UnityEngine;

public class ScreenRatio : MonoBehaviour {

	//Attributes
	private static float width,height,ratio;


	// Use this for initialization
	void Start () {
		width = Screen.width;
		height = Screen.height;
		
		ratio = width/height;
		Debug.Log("Ratio : " +ratio.ToString("0.00"));
	}
	
	//Methods
	public static bool isiPad(){
		if(ratio.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) == "1.33"){
			return true;
		}
		else{
			return false;
		}
	}
}
