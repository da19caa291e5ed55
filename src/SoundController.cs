/*
 * Plays attack, hurt and death sounds on request, each through its own optional SoundSource. A
 * method whose source is not assigned does nothing. The object must also have an AudioSource.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundController : MonoBehaviour
{
	public SoundSource attackSource;
	
	public SoundSource attackedSource;
	
	public SoundSource deadSource;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	public void Attack()
	{
		if(attackSource != null)
		{
			attackSource.Play();
		}
	}
	
	public void StopAttack()
	{
		if(attackSource != null)
		{
			attackSource.Stop();
		}
	}
	
	public void Attacked()
	{
		if(attackedSource != null)
		{
			attackedSource.Play();
		}
	}
	
	public void Dead()
	{
		if(deadSource != null)
		{
			deadSource.Play();
		}
	}
}
