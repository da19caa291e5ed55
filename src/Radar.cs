/*
 * Draws a top-down radar around the player: world x and z, taken relative to the player, become
 * the radar's x and y. Each tracked enemy has two markers: one placed inside the inner circle and
 * scaled by distance, and one fixed on the outer ring pointing toward the enemy, shown only in
 * wave mode. Notice points use a single marker that is either placed inside or fixed on the ring.
 * Init must supply the player before Update runs, and the view transform is turned each frame to
 * match the player's heading.
 */
using UnityEngine;
using System.Collections.Generic;

public class Radar : MonoBehaviour
{
	public float viewRange;

	public Transform view;

	public GameObject enemyPointInViewPrefab;
	
	public GameObject enemyPointOutViewPrefab;
	
	public GameObject noticePointInViewPrefab;

	/// <summary>
	/// For each enemy, First is the marker used in range and Second is the marker on the edge used
	/// out of range.
	/// </summary>
	private Dictionary<Enemy, Pair<GameObject, GameObject>> dictEnemyPoint;
	
	private Dictionary<Transform, GameObject> dictNoticePoint;
	
	private Transform player;

	/// <summary>
	/// Radius of the inner display area in radar-local units; markers in range are scaled into it.
	/// Markers out of range sit at outerRadius.
	/// </summary>
	private float innerRadius = 32.77187f;
	
	private float outerRadius = 39.97139f;

	// Use this for initialization
	void Awake ()
	{
		dictEnemyPoint = new Dictionary<Enemy, Pair<GameObject, GameObject>>();	
		dictNoticePoint = new Dictionary<Transform, GameObject>();
	}
	
	public void Init (Transform p)
	{
		player = p;	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Only the horizontal plane is used: world z becomes radar y, and height is dropped.
		Vector3 playerPos = new Vector3(player.position.x, player.position.z, 0);
		foreach(KeyValuePair<Enemy, Pair<GameObject, GameObject>> kvp in dictEnemyPoint)
		{
			Vector3 pos = kvp.Key.transform.position;
			Vector3 enemyPos = new Vector3(pos.x, pos.z, 0);
			Vector3 relativePos = enemyPos - playerPos;
			float dis = relativePos.magnitude;
			if(dis > viewRange)
			{
				kvp.Value.First.active = false;
				// Edge markers for enemies appear only in wave mode. Outside wave mode, an enemy
				// out of range has no marker, while notice points below still get one.
				if(MessageCenter.Instance().WaveMode)
				{
					kvp.Value.Second.active = true;
					// Edge markers always sit at the outer radius, whatever the real distance.
					kvp.Value.Second.transform.localPosition = relativePos.normalized * outerRadius;
					// Points the marker's up axis opposite to the direction of the enemy.
					kvp.Value.Second.transform.up = -relativePos;
				}
				else
				{
					kvp.Value.Second.active = false;
				}
			}
			else
			{
				kvp.Value.First.active = true;
				kvp.Value.Second.active = false;
				// Distance maps linearly onto the inner radius. With viewRange 50, an enemy 25
				// units away sits at about 16.4, half of 32.77.
				kvp.Value.First.transform.localPosition = relativePos.normalized * (innerRadius * dis / viewRange);
			}
		}
		
		foreach(KeyValuePair<Transform, GameObject> kvp in dictNoticePoint)
		{
			Vector3 pos = kvp.Key.position;
			Vector3 enemyPos = new Vector3(pos.x, pos.z, 0);
			Vector3 relativePos = enemyPos - playerPos;
			float dis = relativePos.magnitude;
			if(dis > viewRange)
			{
				kvp.Value.transform.localPosition = relativePos.normalized * outerRadius;
			}
			else
			{
				kvp.Value.transform.localPosition = relativePos.normalized * (innerRadius * dis / viewRange);
			}
		}
		
		// Vector3.Angle returns 0 to 180, so angleY alone cannot tell left from right. An angleX
		// above 90 means the player faces toward negative x, and that picks the sign of the
		// rotation.
		float angleX = Vector3.Angle(Vector3.right, player.forward);
		float angleY = Vector3.Angle(Vector3.forward, player.forward);
		
		if(angleX > 90)
		{
			view.localEulerAngles = new Vector3(0, 0, angleY);
		}
		else
		{
			view.localEulerAngles = new Vector3(0, 0, -angleY);
		}
	}
	
	public void AddEnemyPoint(Enemy emy)
	{
		GameObject point1 = Instantiate(enemyPointInViewPrefab, this.transform.position, Quaternion.identity) as GameObject;
		point1.transform.parent = transform;	
		point1.transform.localScale = enemyPointInViewPrefab.transform.localScale;
		GameObject point2 = Instantiate(enemyPointOutViewPrefab, this.transform.position, Quaternion.identity) as GameObject;
		point2.transform.parent = transform;	
		point2.transform.localScale = enemyPointOutViewPrefab.transform.localScale;
		Pair<GameObject, GameObject> pair = new Pair<GameObject, GameObject>(point1, point2);
		// Dictionary.Add throws if the same enemy is added twice, while AddNoticePoint ignores
		// duplicates.
		this.dictEnemyPoint.Add(emy, pair);
	}
	
	public void AddNoticePoint(Transform trans)
	{
		if(this.dictNoticePoint.ContainsKey(trans))
			return;
		GameObject point1 = Instantiate(noticePointInViewPrefab, this.transform.position, Quaternion.identity) as GameObject;
		point1.transform.parent = transform;	
		point1.transform.localScale = noticePointInViewPrefab.transform.localScale;
		this.dictNoticePoint.Add(trans, point1);
	}
	
	/// <summary>
	/// Removes the notice point if the transform is one. Otherwise it removes the markers of the
	/// Enemy component on the transform. A transform that is neither does nothing.
	/// </summary>
	public void RemoveEnemyPoint(Transform trans)
	{
		if(this.dictNoticePoint.ContainsKey(trans))
		{
			Destroy(dictNoticePoint[trans]);
			dictNoticePoint.Remove(trans);
		}
		else 
		{
			Enemy emy = trans.GetComponent<Enemy>();
			if(emy != null && dictEnemyPoint.ContainsKey(emy))
			{
				Destroy(dictEnemyPoint[emy].First);
				Destroy(dictEnemyPoint[emy].Second);
				dictEnemyPoint.Remove(emy);	
			}
		}
	}
	
	public void Clear()
	{
		// Destroys every marker and empties both maps. The player reference stays set, so Update
		// keeps working afterwards.
		foreach(KeyValuePair<Enemy, Pair<GameObject, GameObject>> kvp in dictEnemyPoint)
		{
			Destroy(kvp.Value.First);
			Destroy(kvp.Value.Second);	
		}
		dictEnemyPoint.Clear();
		foreach(KeyValuePair<Transform, GameObject> kvp in dictNoticePoint)
		{
			Destroy(kvp.Value);	
		}
		dictNoticePoint.Clear();
	}
}
