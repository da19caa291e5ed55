/*
 * Explodes purely on a timer: after lifeTime seconds it spawns the effect, has MessageCenter deal
 * player grenade damage at its position, and destroys itself.
 */
using UnityEngine;

public class Grenade : MonoBehaviour
{
    public float exploRange = 2.0f;
    public float exploDamage = 10;
    public float lifeTime = 5.0f;
    public GameObject explosionPrefab;

    private float timer = 0;
	
    void Start()
    {

    }

    void Update()
    {
        timer += Time.deltaTime;
        if (timer > lifeTime)
        {
            Instantiate(explosionPrefab, transform.position, Quaternion.identity);
            MessageCenter.Instance().PlayerGrenadeAttack(transform.position, exploRange, exploDamage);
            Destroy(gameObject);
        }
    }
}
