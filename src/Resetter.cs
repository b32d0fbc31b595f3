/*
 * Destroys any ball that leaves this trigger and, while balls remain, removes a ball icon and
 * resets the camera. StartDestroying runs a separate two-second timed path that re-enables the
 * boundary collider, destroys a projectile and resets the camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Resetter : MonoBehaviour
{
    public static Resetter instance;
    public GameObject[] projectileArray;
    // Start is called before the first frame update
    void Start()
    {
        // The first Resetter to run Start becomes the instance; later ones leave it unchanged.
        if (!instance)
        {
            instance = this;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        print("OnTriggerExit2D");
        if (other.gameObject.tag == "Ball")
        {
            Destroy(other.gameObject);
            if (AngryFan_Controller.instance.ballsRemaining > 0)
            {
                print("Resseter RemoveBallIcon");
                AngryFan_Controller.instance.RemoveBallIcon();
                ProjectileFollow.instance.ResettingCamera();
            }
            CameraZoom.instance.cameraFollow = false;
        }
    }

    public void StartDestroying()
    {
        StartCoroutine("DestroyingBall");
        StartCoroutine("CameraReset");
    }
    

    public void StoppingCameraMovement()
    {
        // Stopping by name works because StartDestroying started CameraReset by the same string
        // name.
        StopCoroutine("CameraReset");
    }

    IEnumerator CameraReset()
    {
        yield return new WaitForSeconds(2f);
        ProjectileFollow.instance.ResettingCamera();
    }

    IEnumerator DestroyingBall()
    {
        yield return new WaitForSeconds(2f);
        ItemsScript.instance.boundary.GetComponent<BoxCollider2D>().enabled = true;
        // The index is the current ballsRemaining, so projectileArray needs at least
        // ballsRemaining plus one entries.
        Destroy(projectileArray[AngryFan_Controller.instance.ballsRemaining]);
    }
}
