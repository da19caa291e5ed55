/*
 * Animates a notice with two separate fades: sprite1 fades in and out over a fixed three-second
 * timer, while sprite2 rises from its starting local position and fades by how far it has
 * travelled. Each frame the whole notice is offset by the camera's vertical angle and field of
 * view. Init must run first, because it records sprite2's start position and the camera.
 */
using UnityEngine;

public class AtUpNotice : Notice
{
	protected const float lifeTime = 3;
	
	protected Vector3 orginChildPos;
	
	protected float timer;
	
	public override void Init(ShooterGameCamera camera)
	{
		speed = 16;
		distance = 25;
		curDis = 0;
		timer = 0;
		state = State.Start;
		ptrCamera = camera;
		orginChildPos = sprite2.transform.localPosition;
	}
	
	protected override void Update()
	{
		if(state == State.End)
			return;

		Vector3 pos = orginPos;
		// Moves down 6 units per unit of vertical camera angle and sideways 1.5 units per unit of
		// FOV above 70, so at FOV 70 there is no x offset.
		pos.y -= ptrCamera.GetAngleV() * 6;
		pos.x += (ptrCamera.GetFOV() - 70) * 1.5f;

		curDis += Time.deltaTime * speed;
		
		// With distance 25 and speed 16, sprite2 fades in over the first 7.5 units (about 0.47 s),
		// stays fully visible until 17.5 units, then fades out.
		if(curDis < distance * 0.3f)
		{
			Color color = orginColor;
			color.a = curDis / (distance * 0.3f);
			sprite2.color = color;
		}
		else if(curDis > distance * 0.7f)
		{
			Color color = orginColor;
			color.a = (distance - curDis) / (distance * 0.3f);
			sprite2.color = color;

		}
		else
		{
			sprite2.color = orginColor;
		}
		
		timer += Time.deltaTime;
		if(timer < 0.3f)
		{
			Color color = orginColor;
			color.a = timer / 0.3f;
			sprite1.color = color;
		}
		else if(timer > lifeTime - 0.3f)
		{
			Color color = orginColor;
			color.a = (lifeTime - timer) / 0.3f;
			sprite1.color = color;
		}
		else
		{
			sprite1.color = orginColor;
		}
		
		transform.localPosition = pos;
		Vector3 curPos = orginChildPos;
		curPos.y += curDis;
		sprite2.transform.localPosition = curPos;
	}
}
