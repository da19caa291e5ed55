/*
 * Plays a one-shot flash on a UI widget. Flash resets it and starts three phases that Update steps
 * through: grow from the original scale to 1.5 times, shrink back to 0.8 of that peak, then fade
 * from opaque white to transparent. Each phase moves its own factor from 0 to 1 and hands over to
 * the next phase when the factor reaches 1. Awake must have recorded the original scale before
 * Flash is called.
 */
using UnityEngine;

public class FlashComponent : MonoBehaviour
{

	public	enum FlashState
	{
		Expand,
		Unexpand,
		Trans,
	}
	
	/// <summary>
	/// The current phase; it is read only while isFlash is true.
	/// </summary>
	private FlashState flashState;
	
	private bool isFlash;
	
	private float flashExpandSpeed = 7;
	private float flashUnexpandSpeed = 7;
	private float flashTransSpeed = 1;
	
	private float flashOrignScale;
	private float flashDestScale;
	private float flashUnexpandScale;
	
	private float flashExpandFactor;
	private float flashUnexpandFactor;
	
	private Color flashOrginTrans;
	private Color flashDestTrans;
	private float flashTransFactor;
	
	
	// Use this for initialization
	void Awake ()
	{
		flashOrignScale = gameObject.transform.localScale.x;
		// With an original scale of 1, the peak is 1.5 and the settle scale is 1.2.
		flashDestScale = flashOrignScale * 1.5f;
		flashUnexpandScale = flashDestScale * 0.8f;
		flashOrginTrans = new Color(1, 1, 1, 1);
		flashDestTrans = flashOrginTrans;
		flashDestTrans.a = 0;
	}
	
	public void Init ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(isFlash)
		{
			switch(flashState)
			{
				case FlashState.Expand:
					Expand();
					break;
				case FlashState.Unexpand:
					Unexpand();
					break;
				case FlashState.Trans:
					Trans();
					break;
				default:
					break;
			}
		}
	}
	
	public void Flash()
	{
		this.isFlash = true;
		flashState = FlashState.Expand;
		// Turns on the parent object, so the flash shows even if its container was hidden.
		gameObject.transform.parent.gameObject.active = true;
		flashExpandFactor = 0.0f;
		flashUnexpandFactor = 0.0f;
		flashTransFactor = 0.0f;
		gameObject.transform.localScale = new Vector3(flashOrignScale, flashOrignScale, 1);
		gameObject.GetComponent<UIWidget>().color = flashOrginTrans;
	}
	
	private void Expand()
	{
		// At speed 7 the expand phase takes about 1/7 s; the fade phase, at speed 1, takes about
		// one second.
		flashExpandFactor += Time.deltaTime * flashExpandSpeed;
		// Clamping makes the factor land exactly on 1, which is what lets the comparison with 1
		// below move to the next phase.
		flashExpandFactor = Mathf.Clamp01(flashExpandFactor);
		float scale = Mathf.Lerp(flashOrignScale, flashDestScale, flashExpandFactor);
		gameObject.transform.localScale = new Vector3(scale, scale, 1);
		if(Mathf.Abs(flashExpandFactor - 1) < float.Epsilon)
		{
			flashState = FlashState.Unexpand;
		}
	}
	
	private void Unexpand()
	{
		flashUnexpandFactor += Time.deltaTime * flashUnexpandSpeed;
		flashUnexpandFactor = Mathf.Clamp01(flashUnexpandFactor);
		float scale = Mathf.Lerp(flashDestScale, flashUnexpandScale, flashUnexpandFactor);
		gameObject.transform.localScale = new Vector3(scale, scale, 1);
		if(Mathf.Abs(flashUnexpandFactor - 1) < float.Epsilon)
		{
			flashState = FlashState.Trans;
		}
	}
	
	private void Trans()
	{
		flashTransFactor += Time.deltaTime * flashTransSpeed;
		flashTransFactor = Mathf.Clamp01(flashTransFactor);
		Color color = Color.Lerp(flashOrginTrans, flashDestTrans, flashTransFactor);
		gameObject.GetComponent<UIWidget>().color = color;
		if(Mathf.Abs(flashTransFactor - 1) < float.Epsilon)
		{
			// Clearing isFlash stops Update. The widget stays transparent at the settle scale
			// until Flash runs again.
			isFlash = false;
		}
	}
}
