using UnityEngine;

/// <summary>
/// The sling: the armed ball is pulled back within maxStretch of the catapult and, released, flies
/// off toward and past it, the faster the longer the pull. One shot per ball.
/// </summary>
public class BallController : MonoBehaviour
{
    public State state = State.Idle;
    public float maxStretch = 3f;
    // Launch speed per unit of pull.
    public float launchPower = 8f;

    void OnMouseDown()
    {
        // Mouse messages reach disabled scripts too; a waiting ball is not armed yet.
        if (!enabled || state != State.Idle)
        {
            return;
        }
        state = State.UserPulling;
        // On the sling, where the arming animation leaves it; the camera back there too.
        transform.position = AngryFan_Controller.instance.catapult.position;
        Resetter.instance.StoppingCameraMovement();
        ProjectileFollow.instance.ResettingCamera();
    }

    void OnMouseDrag()
    {
        if (state != State.UserPulling)
        {
            return;
        }
        Vector2 catapultPosition = AngryFan_Controller.instance.catapult.position;
        Vector2 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Vector2 ballPosition = catapultPosition + Vector2.ClampMagnitude(mousePosition - catapultPosition, maxStretch);
        transform.position = new Vector3(ballPosition.x, ballPosition.y, transform.position.z);
    }

    void OnMouseUp()
    {
        if (state != State.UserPulling)
        {
            return;
        }
        Vector2 pull = AngryFan_Controller.instance.catapult.position - (Vector2)transform.position;
        // A tap without a pull leaves the ball on the sling.
        if (pull.magnitude < 0.1f)
        {
            state = State.Idle;
            return;
        }
        state = State.BallFlying;

        SpringJoint2D spring = GetComponent<SpringJoint2D>();
        if (spring != null)
        {
            Destroy(spring);
        }
        rigidbody2D.velocity = pull * launchPower;

        ItemsScript.instance.boundary.GetComponent<BoxCollider2D>().enabled = false;
        ProjectileFollow.instance.projectile = transform;
        ProjectileFollow.instance.LeftRightMovement = false;
        CameraZoom.instance.cameraFollow = true;
    }
}
