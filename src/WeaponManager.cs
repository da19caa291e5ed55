/*
 * Holds inspector references to weapons and grenades; Start and Update are empty.
 */
using UnityEngine;

public class WeaponManager : MonoBehaviour
{
	public GameObject[] weapons;
	public GameObject grenade;
	public GameObject grenadeInHand;

	void Start()
	{	
	}
	
	void Update()
	{
	}
}
