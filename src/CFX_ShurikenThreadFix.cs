using UnityEngine;
using System.Collections;

// That script is to be put on every prefab with a collision sub-emitter to fix the Thread/Burst error
public class CFX_ShurikenThreadFix : MonoBehaviour {

	// Private
	private ParticleSystem [] systems;

	void OnEnable ()
	{	
		systems = GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem ps in systems)
		{
			// Emission stays off for one frame; WaitFrame then turns it back on and restarts every
			// child system together.
			ps.enableEmission = false;
		}
		StartCoroutine( "WaitFrame" );
	}
	
	IEnumerator WaitFrame ()
	{
		yield return null;
		
		foreach(ParticleSystem ps in systems)
		{
			ps.enableEmission = true;
			ps.Play(true);
		}
	}	
}
