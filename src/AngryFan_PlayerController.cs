using UnityEngine;

/// <summary>
/// Added to each armed ball: once the ball has flown flightTime seconds and is still in the field,
/// or once every target is down, the shot ends (next ball armed, this one removed, camera reset).
/// </summary>
public class AngryFan_PlayerController : MonoBehaviour
{
    public float flightTime = 4f;

    private BallController ballController;
    private float flyingTime;
    private bool shotEnded;

    void Start()
    {
        ballController = GetComponent<BallController>();
    }

    void Update()
    {
        if (shotEnded || ballController == null || ballController.state != State.BallFlying)
        {
            return;
        }
        flyingTime += Time.deltaTime;
        // Not waiting out the flight once every target is down: the end popup strips this script.
        if (flyingTime >= flightTime || AngryFan_Controller.instance.numberOfTargets <= 0)
        {
            shotEnded = true;
            // Untagged, the spent ball leaving the field later does not end a second shot in Resetter.
            gameObject.tag = "Untagged";
            AngryFan_Controller.instance.RemoveBallIcon();
            Resetter.instance.StartDestroying();
        }
    }
}
