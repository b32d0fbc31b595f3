using UnityEngine;
using System.Collections;

// Autodestruct script with extended particle loop test : not only looks at the first particle emitter but browse them all to see if any is alive.
[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
	public bool OnlyDeactivate;

	void OnEnable()
	{
		StartCoroutine("CheckIfAlive");
	}

	IEnumerator CheckIfAlive ()
	{
		while(true) {
			yield return new WaitForSeconds(0.5f);
			// IsAlive(true) also counts child systems; polling every 0.5 s means the object
			// outlives its last particle by up to half a second.
			if(!particleSystem.IsAlive(true))
			{
				if(OnlyDeactivate)
				{
					gameObject.SetActive(false);
				}else{
					Destroy(gameObject);
				}
				break;
			}
		}
	}	
}
