/*
 * Drifts a cloud at a random speed and wraps it from past x = -14 back to x = 10 with a new speed.
 */
using UnityEngine;

public class CloudScript : MonoBehaviour
{
    private float speed = 1.0f;

    void Start()
    {
        Vector3 temp = transform.localPosition;
        // Integer Range excludes its maximum, giving a 0 to 3 unit rise.
        temp.y += UnityEngine.Random.Range(0, 4);
        transform.localPosition = temp;
        speed = UnityEngine.Random.Range(0.1f, 1.0f);
    }

    // Update is called once per frame
    void Update()
    {
        // Speed is in units per second, along the object's own y axis.
        transform.Translate(0, speed * Time.deltaTime, 0);

        if (transform.localPosition.x < -14)
        {
            Vector3 temp = transform.localPosition;
            temp.x = 10;
            temp.y += UnityEngine.Random.Range(0, 1);
            transform.localPosition = temp;
            speed = UnityEngine.Random.Range(0.1f, 1.5f);

        }
    }
}
