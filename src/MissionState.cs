/*
 * Keeps a column of progress labels for missions under this object, keyed by mission name. The
 * first time a name is seen, UpdateMissionState creates a label from labelPrefab, places it below
 * the earlier ones and attaches the matching icon if one is configured. Later calls with that name
 * only rewrite the label's text. ResetMissionState hides the icons and destroys every label, so
 * the column starts empty again.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pairs a mission name with the icon shown beside that mission's label. It is serializable so the
/// array can be filled in the inspector.
/// </summary>
[System.Serializable]
public class MissionStateIcon
{
	public string name;
	public GameObject icon;
}

public class MissionState : MonoBehaviour
{
	public GameObject labelPrefab;
	
	public MissionStateIcon[] missionStateIcons;
	
	private const float yInterval = 40;
	
	private Vector3 missionStateOrginPos = new Vector3(265, 6, 0);
	
	private Dictionary<string, GameObject> dictState;
	
	// Use this for initialization
	void Awake ()
	{
		dictState = new Dictionary<string, GameObject>();
	}
	
	public void Init ()
	{
		// Hides each icon whose name has no label yet; icons already in use stay visible.
		for(int i = 0; i < missionStateIcons.Length; ++i)
		{
			string name = missionStateIcons[i].name;
			if(!dictState.ContainsKey(name))
			{
				missionStateIcons[i].icon.active = false;
			}
		}
	}
	
	public void UpdateMissionState (string name, int complete, int total)
	{
		if(!dictState.ContainsKey(name))
		{
			// Add new mission state
			GameObject state = Instantiate(labelPrefab, this.transform.position, Quaternion.identity) as GameObject;
			state.transform.parent = this.transform;
			Vector3 pos = missionStateOrginPos;
			// The base y is added twice, then 40 is subtracted for each existing label: the first
			// label sits at y 12, the second at -28, the third at -68.
			pos.y += missionStateOrginPos.y - yInterval * dictState.Count;
			state.transform.localPosition = pos;
			state.transform.localScale = labelPrefab.transform.localScale;
			dictState.Add(name, state);
			// Assign dest num
			AssignContent(state, complete, total);
			//add state icon
			for(int i = 0; i < missionStateIcons.Length; ++i)
			{
				if(name == missionStateIcons[i].name)
				{
					missionStateIcons[i].icon.active = true;
					missionStateIcons[i].icon.transform.parent = state.transform;
					pos = new Vector3(-67.86684f, 0, -0.1f);
					missionStateIcons[i].icon.transform.localPosition = pos;
					break;
				}
			}
		}
		else
		{
			GameObject state = dictState[name];
			AssignContent(state, complete, total);
		}
		
	}
	
	public void ResetMissionState()
	{
		for(int i = 0; i < missionStateIcons.Length; ++i)
		{
			// Icons are moved back under this object before the labels are destroyed below, so
			// destroying a label does not also destroy its icon.
			missionStateIcons[i].icon.transform.parent = this.transform;
			missionStateIcons[i].icon.active = false;
		}
		foreach(KeyValuePair<string, GameObject> kvp in dictState)
		{
			Destroy(kvp.Value);
		}
		dictState.Clear();
	}
	
	private void AssignContent(GameObject state, int complete, int total)
	{
		// Expects the prefab to have a child named Label with a UILabel. A total of 0 shows only
		// the count, such as "3"; otherwise it shows "3/10".
		UILabel label = state.transform.FindChild("Label").GetComponent<UILabel>();
		if(total == 0)
		{
			label.text = string.Empty + complete;
		}
		else 
		{
			label.text = string.Empty + complete + "/" + total;
		}
	}
}
