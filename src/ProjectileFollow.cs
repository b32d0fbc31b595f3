using UnityEngine;

/// <summary>
/// On the main camera: follows the flying ball along x until it hits something.
/// </summary>
public class ProjectileFollow : MonoBehaviour
{
    public static ProjectileFollow instance;
    // Set true when the ball hits a target, plank or cone: the camera stops following and stays.
    public bool LeftRightMovement;
    // The ball in flight, set by its BallController on release.
    public Transform projectile;
    public float minX = 0f;
    public float maxX = 20f;

    private Vector3 startPosition;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        startPosition = transform.position;
    }

    void LateUpdate()
    {
        if (projectile == null || LeftRightMovement)
        {
            return;
        }
        Vector3 newPosition = transform.position;
        newPosition.x = Mathf.Clamp(projectile.position.x, minX, maxX);
        transform.position = newPosition;
    }

    /// <summary>
    /// Back to the sling for the next shot.
    /// </summary>
    public void ResettingCamera()
    {
        projectile = null;
        LeftRightMovement = false;
        transform.position = startPosition;
        CameraZoom.instance.cameraFollow = false;
    }
}
