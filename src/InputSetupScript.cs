/*
 * Calibrates tilt input. CallibrateInput swaps the button's first child for its second, a
 * countdown text. After 3 s it records the device x acceleration as the neutral value, shows the
 * controls, sends the value to "AircraftPropeller" and deactivates this object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class InputSetupScript : MonoBehaviour
{
	public GameObject controls;
	private float initialAccelVal;
	private Text timerText;
	
	void Start() 
	{
		controls.SetActive(false);
	}
	
	public void CallibrateInput(Transform button)
	{
		button.GetChild(0).gameObject.SetActive(false);
		GameObject go = button.GetChild(1).gameObject;
		go.SetActive(true);
		timerText = go.GetComponent<Text>();
		StartCoroutine(TimerText(1));
		StartCoroutine(SetInitialAccelVal(3));
	}

	IEnumerator TimerText(float delay)
	{
		yield return new WaitForSeconds(delay);
		// The text must parse as an integer, e.g. "3" becomes "2" after one second. The coroutine
		// reschedules itself and stops only when this object is deactivated at 3 s.
		timerText.text = (int.Parse(timerText.text) - 1) + "";
		StartCoroutine(TimerText(1));
	}
	
	IEnumerator SetInitialAccelVal(float delay)
	{
		yield return new WaitForSeconds(delay);
		initialAccelVal = Input.acceleration.x;
		controls.SetActive(true);
		GameObject.Find("AircraftPropeller").SendMessage("SetInitialAccelValue", initialAccelVal);
		gameObject.SetActive(false);
	}	
}
