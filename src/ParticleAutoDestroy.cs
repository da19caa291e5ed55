using UnityEngine;

/// <summary>
/// Destroys its object on the first frame the attached particle system has no live particles,
/// including a system that has not emitted yet.
/// </summary>
public class ParticleAutoDestroy : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(particleSystem != null && particleSystem.particleCount == 0)
		{
			Destroy(gameObject);
		}
	}
}
