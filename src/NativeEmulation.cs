using UnityEngine;

public class NativeEmulation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	public void NativeCall()
	{
		// Loads the CitiesMap scene by name, so it must be in the build settings.
		Application.LoadLevel("CitiesMap");
	}
	// Update is called once per frame
	void Update () {
	
	}
}
