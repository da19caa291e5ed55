using UnityEngine;

/// <summary>
/// Destroys its object a fixed number of seconds after Start.
/// </summary>
public class ParticleDestroyAfterSec : MonoBehaviour
{
	public float seconds;
	
	// Use this for initialization
	void Start ()
	{
		Destroy(this.gameObject, seconds);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
