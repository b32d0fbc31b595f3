using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SelfDestroy : MonoBehaviour {

    //used to destroy the game object after time period
    public float destroyTime = 5.0f;

    void Start()
    {
        StartCoroutine(Kill(destroyTime));
    }

    //destroy after time period
    IEnumerator Kill(float time)
    {
        //wait for time to elapse 
        yield return new WaitForSeconds(time);

        //destroy the object
        Destroy(this.gameObject);
    }
}
