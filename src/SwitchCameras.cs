using UnityEngine;

public class SwitchCameras : MonoBehaviour
{
	public GameObject[] cameras;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	/// <summary>
	/// Activates only the camera at the given index; an index outside the array throws after all
	/// cameras are already off.
	/// </summary>
	public void SwitchToCamera(int index)
	{
		foreach(GameObject cam in cameras)
		{
			cam.active = false;
		}
		cameras[index].active = true;
	}
}
