/*
 * Runs a timed dog-sense mode through the fill amount of a button image. dog_sense_used turns on
 * footsteps, darkens the scene and starts draining the fill. When the fill reaches 0, lighting is
 * restored and the fill refills at multiplying_factor_filling per second with the button disabled
 * until it is full. is_in_dog_sense stays true until that refill completes.
 */
using UnityEngine;

public class Dog_Sense_Script : MonoBehaviour {

	GameObject directional_light;
	public GameObject dog_sense_button;
	public bool start_subtracting;
	public bool once_fill_called;
	public bool once_fully_filled;
	public bool once_inter;
	public bool once_t;
	public GameObject footsteps;
	public bool inDog_Sense;
	public float multiplying_factor_used;
	public float multiplying_factor_filling;


	// Use this for initialization
	void Start () {
		directional_light = GameObject.Find("Directional light").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		if(start_subtracting && dog_sense_button.GetComponent<UnityEngine.UI.Image>().fillAmount != 0)
		{
			if(!once_inter)
			{
				once_inter = true;
				dog_sense_button.GetComponent<UnityEngine.UI.Button>().interactable = true;
			}
			dog_sense_button.GetComponent<UnityEngine.UI.Image>().fillAmount = dog_sense_button.GetComponent<UnityEngine.UI.Image>().fillAmount - Time.deltaTime*multiplying_factor_used;

			// The exact test against 0 works because Image.fillAmount is clamped to the 0 to 1
			// range, so a step past 0 lands on 0; the same holds for 1 in the refill branch.
			if(dog_sense_button.GetComponent<UnityEngine.UI.Image>().fillAmount == 0)
			{
				start_subtracting = false;
				once_fill_called = false;
				RenderSettings.ambientLight = Color.white;
				directional_light.GetComponent<Light>().enabled = true;
				footsteps.SetActive(false);
			}
		}else if(!once_fill_called && dog_sense_button.GetComponent<UnityEngine.UI.Image>().fillAmount != 1)
		{
			if(!once_t)
			{
				once_t = true;
				dog_sense_button.GetComponent<UnityEngine.UI.Button>().interactable = false;
			}
			dog_sense_button.GetComponent<UnityEngine.UI.Image>().fillAmount = dog_sense_button.GetComponent<UnityEngine.UI.Image>().fillAmount + Time.deltaTime*multiplying_factor_filling;

			if(dog_sense_button.GetComponent<UnityEngine.UI.Image>().fillAmount == 1)
			{
				// once_fill_called stays true until the next drain ends, so every drain is followed
				// by one refill.
				once_fill_called = true;
				start_subtracting = false;
				once_inter = false;
				dog_sense_button.GetComponent<UnityEngine.UI.Button>().interactable = true;
				once_t = false;
				inDog_Sense = false;
			}
		}
	}

	/// <summary>
	/// Draining only begins on the next Update while the fill is above 0; calling this with an
	/// empty fill sets lighting and footsteps but does not drain.
	/// </summary>
	public void dog_sense_used()
	{
		footsteps.SetActive(true);
		inDog_Sense = true;
		directional_light.GetComponent<Light>().enabled = false;
		start_subtracting = true;
		RenderSettings.ambientLight = Color.grey;
	}

	public bool is_in_dog_sense()
	{
		return inDog_Sense;
	}


}
