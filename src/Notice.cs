/*
 * Base floating notice. Once started, it rises from orginPos at speed units per second, fades both
 * widgets in over the first 30% of the distance and out over the last 30%, then marks itself End
 * so a pool can reuse it. Subclasses restart it by overriding one of the Init overloads. Awake
 * reads the label and the base colour from sprite1.
 */
using UnityEngine;

public class Notice : MonoBehaviour
{
	public enum State
	{
		Start,
		End,
	}
	
	public UIWidget sprite1;
	
	public UIWidget sprite2;
	
	public Vector3 orginPos;
	
	protected float distance = 30;
	
	protected float speed = 20;
	
	protected UILabel label;
	
	protected float curDis;

	protected Color orginColor;
	
	/// <summary>
	/// Starts as End, so a newly created notice counts as free until Init sets it to Start.
	/// </summary>
	protected State state = State.End;

	protected ShooterGameCamera ptrCamera;
	
	// Use this for initialization
	void Awake ()
	{
		label = sprite1.GetComponent<UILabel>();
		orginColor = sprite1.color;
	}
	
	public virtual void Init (int num, ShooterGameCamera camera)
	{
	}
	
	public virtual void Init (ShooterGameCamera camera)
	{
	}
	
	// Update is called once per frame
	protected virtual void Update ()
	{
		// While the game is paused, the notice is hidden and ended at once.
		if(Time.timeScale == 0)
		{
			Color color = orginColor;
			color.a = 0;
			sprite1.color = color;
			sprite2.color = color;
			state = State.End;
		}
		
		if(state == State.End)
			return;
		
		Vector3 pos = orginPos;
		pos.y -= ptrCamera.GetAngleV() * 6;
		pos.x += (ptrCamera.GetFOV() - 70) * 1.5f;
		
		curDis += Time.deltaTime * speed;
		// With the defaults (distance 30, speed 20), the fade-in covers 9 units (about 0.45 s) and
		// the fade-out starts at 21 units. The notice ends once alpha drops below float.Epsilon,
		// after about 1.5 s.
		if(curDis < distance * 0.3f)
		{
			Color color = orginColor;
			color.a = curDis / (distance * 0.3f);
			sprite1.color = color;	
			sprite2.color = color;
		}
		else if(curDis > distance * 0.7f)
		{
			Color color = orginColor;
			color.a = (distance - curDis) / (distance * 0.3f);
			sprite1.color = color;
			sprite2.color = color;
			if(color.a < float.Epsilon)
			{
				state = State.End;
			}
		}
		else
		{
			sprite1.color = orginColor;
			sprite2.color = orginColor;
		}
		
		Vector3 endPos = pos;
		endPos.y += curDis;
		transform.localPosition = endPos;
	}
	
	public State GetState()
	{
		return state;
	}
	
}
