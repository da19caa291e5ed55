using UnityEngine;

/// <summary>
/// Sits on the main camera and receives the "Shake" that blasts send to it (BlewMan,
/// MessageCenter's grenade attacks): the camera shakes for a short while.
/// </summary>
public class CameraShake : MonoBehaviour
{
    public float duration = 0.3f;
    public float amount = 0.15f;

    private float timer;
    private Vector3 offset;
    private Vector3 shakenPosition;

    void Shake()
    {
        timer = duration;
    }

    void LateUpdate()
    {
        // The last offset is taken back unless the camera script has placed the camera anew.
        if (transform.position == shakenPosition)
        {
            transform.position -= offset;
        }
        offset = Vector3.zero;
        if (timer > 0)
        {
            timer -= Time.deltaTime;
            offset = new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), 0);
            transform.position += offset;
        }
        shakenPosition = transform.position;
    }
}
