/*
 * Moves an object along a parabola. x grows by speed per second along orginDir from orginPos, and
 * the height a*x*x + b*x + c replaces that line's y.
 */
using UnityEngine;

public class GrenadeParabola : MonoBehaviour
{
    public GameObject explosionPrefab;
    protected float x;
    protected float c;
    protected float a = -2.0f;
    protected float b = 3.0f;
    protected float speed = 10.0f;
    public float exploRange = 2.0f;
    public float exploDamage = 10;
    public float lifeTime = 5.0f;
    protected Vector3 orginDir;
    protected Vector3 orginPos;
    protected LayerMask mask;
    protected Vector3 lastPos;

    protected virtual void Start()
    {
    }

    protected virtual void Update()
    {
        x += Time.deltaTime * speed;
        // With the defaults a = -2, b = 3 and c = 0, the peak is at x = 0.75 with a height of
        // 1.125.
        float y = a * x * x + b * x + c;
        
        Vector3 dest = orginPos + orginDir*x;
        dest.y = y;
        transform.position = dest;
    }
}
