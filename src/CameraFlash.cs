using UnityEngine;

/// <summary>
/// On the main camera: plays the hit sounds through the camera's AudioSource.
/// </summary>
public class CameraFlash : MonoBehaviour
{
    public static CameraFlash instance;

    void Awake()
    {
        instance = this;
    }

    public void PlayOneShotAudio(AudioClip clip)
    {
        audio.PlayOneShot(clip);
    }
}
