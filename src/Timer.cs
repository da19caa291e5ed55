/*
 * A countdown shown as minutes and two-digit seconds, where 75 shows 1:15 and 5 shows 0:05. Init
 * sets the seconds and starts Countdowning. Countdowning ticks once per second, swaps the alarm
 * for its animation at 20 seconds or less, and calls Level.TimeUp at zero.
 */
using UnityEngine;
using System.Collections;

public class Timer : MonoBehaviour {
	public UILabel label;
	public GameObject alarm;
	public GameObject alarmAnim;

	private int minuteNum;
	private int secondNum;
	private int curSecond;

	private bool startTimer = false;

	// Use this for initialization
	void Start () {
	
	}

	public void Init (int sec) {
		startTimer = true;

		curSecond = sec;
		ConvertFormat();
		Show();
	}


	public void Stop () {
		startTimer = false;
		Hide();
	}

	public void Hide () {
		label.enabled = false;
		alarm.active = false;
		alarmAnim.SetActiveRecursively(false);

		// Stopping by name matches Show, which starts the coroutine by the same string.
		StopCoroutine("Countdowning");
	}

	public void Show () {
		// Show does nothing until Init has set startTimer, so Hide followed by Show resumes only
		// an active countdown.
		if (!startTimer) 
			return;

		label.enabled = true;

		alarm.active = true;
		alarmAnim.SetActiveRecursively(false);

		StartCoroutine("Countdowning");
	}

	IEnumerator Countdowning () {
		while (true) {
			yield return new WaitForSeconds(1);
			
			curSecond--;

			if (curSecond <= 20 && !alarmAnim.active) {
				alarm.active = false;
				alarmAnim.SetActiveRecursively(true);
			}

			ConvertFormat();

			if (curSecond == 0) {
				Level ptrLevel = FindObjectOfType( typeof(Level) ) as Level;
				if (ptrLevel != null) {
					ptrLevel.TimeUp();
				}

				break;
			}
		}
		
		yield return true;
	}

	void ConvertFormat () {
		minuteNum = curSecond / 60;
		secondNum = curSecond % 60;

		label.text = "" + minuteNum + ":";
		if (secondNum >= 10) {
			label.text += "" + secondNum;
		}
		else {
			label.text += "0" + secondNum;
		}
	}

}
