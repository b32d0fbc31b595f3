using UnityEngine;

/// <summary>
/// On the main camera: zooms out while the camera follows a flying ball, and back in after.
/// </summary>
public class CameraZoom : MonoBehaviour
{
    public static CameraZoom instance;
    public bool cameraFollow;
    public float zoomedOutSize = 7f;
    public float zoomSpeed = 2f;

    private float startSize;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        startSize = camera.orthographicSize;
    }

    void Update()
    {
        // Eases a little of the way to the wanted size every frame.
        float wantedSize = cameraFollow ? zoomedOutSize : startSize;
        camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, wantedSize, zoomSpeed * Time.deltaTime);
    }
}
