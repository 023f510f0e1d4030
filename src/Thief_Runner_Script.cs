/*
 * Watches contact between the thief and any collider whose root is tagged K9_Dog. The level's
 * attack button is interactable while the dog is inside the trigger and is turned off when it
 * leaves. Awake finds the buttons for Level2 and Level7, and level3_button_enabler finds them for
 * Level3, so it must run before the dog arrives. When the dog plays its attack or Jump animation
 * during contact, the thief switches to its caught animation. Its spline movement stops one second
 * later, and two seconds after that GamePlay_Script shows the level-complete dialogue.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Thief_Runner_Script : MonoBehaviour {

	/// <summary>
	/// attack_button is used only in Level2.
	/// </summary>
	GameObject attack_button;
	/// <summary>
	/// attack_button1 is the touch attack button and attack_button2 the mouse one. jump1 and jump2
	/// are touch and mouse jump buttons, set only by level3_button_enabler.
	/// </summary>
	GameObject attack_button1, attack_button2, jump1, jump2;

	/// <summary>
	/// Set when a catch fires and cleared by turn_on_attack after two seconds. Until then
	/// OnTriggerStay ignores the dog.
	/// </summary>
	bool once;
	/// <summary>
	/// Passes a request from OnTriggerStay to Update, which starts turn_on_attack.
	/// </summary>
	bool start_turn_on_attack; 

	/// <summary>
	/// Level2 picks the touch or mouse attack button by platform and Level7 takes the touch one on
	/// mobile; Level3 fills its buttons later through level3_button_enabler.
	/// </summary>
	void Awake ()
	{
		if (Application.loadedLevelName == "Level2") {
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
				attack_button = GameObject.Find ("attack_Touch").gameObject;
			} else {
				attack_button = GameObject.Find ("attack_Mouse").gameObject;
			}
		}
		if (Application.loadedLevelName == "Level7" && (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)) {
			attack_button1 = GameObject.Find ("attack_Touch").gameObject;
		}

	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if (start_turn_on_attack) {
			// Cleared before the coroutine starts, so each request starts it only once.
			start_turn_on_attack = false;
			StartCoroutine (turn_on_attack ());
		}
	}


	void OnTriggerEnter (Collider col)
	{
		if (col.transform.root.tag == "K9_Dog") {// the dog has touched the Thief
			
			if (Application.loadedLevelName == "Level2") {
				attack_button.GetComponent<Button>().interactable=true;
			}

			// Mobile uses the touch button. On desktop, Level3 uses the mouse button, while Level7
			// has no desktop button assigned and enables nothing.
			if(Application.loadedLevelName == "Level3" || Application.loadedLevelName=="Level7"){
				if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
				{
					attack_button1.GetComponent<Button>().interactable=true;
				}
				else if (Application.loadedLevelName != "Level7")
				{
					attack_button2.GetComponent<Button>().interactable=true;
				}
			}

		}
	}



	void OnTriggerStay (Collider col)
	{
		if (col.transform.root.tag == "K9_Dog") {

			// The animation is read from the collider's own object, not from the tagged root.
			if (!once && (col.transform.gameObject.animation.IsPlaying ("attack")|| col.transform.gameObject.animation.IsPlaying ("Jump"))) {// the dog is attacking the thief and has not caught it yet.

				once = true;
				start_turn_on_attack = true;

				if (Application.loadedLevelName == "Level2") {
					this.gameObject.GetComponent<Animator> ().SetBool ("walk_move", false);
				}

				this.gameObject.GetComponent<Animator> ().SetBool ("caught_theif", true);
				// Turns on the thief's tenth child, so this depends on the order of its children.
				this.gameObject.transform.GetChild (9).gameObject.SetActive (true);

				StartCoroutine (delayed_Complete ());

			}
		}
	}


	/// <summary>
	/// Has an effect only in Level3. It shows the attack and jump pair that matches the platform,
	/// hides the other pair, then asks GamePlay_Script to refresh its dog buttons.
	/// </summary>
	public void level3_button_enabler()
	{
		if (Application.loadedLevelName == "Level3") {
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
				attack_button1 = GameObject.Find ("attack_Touch").gameObject;
				attack_button2 = GameObject.Find ("attack_Mouse").gameObject;
				
				jump1 = GameObject.Find("Jump_Touch").gameObject;
				jump2 = GameObject.Find("Jump_Mouse").gameObject;
				
				attack_button1.SetActive(true);
				attack_button2.SetActive(false);
				
				jump1.SetActive(true);
				jump2.SetActive(false);

			} else {
				attack_button2 = GameObject.Find ("attack_Mouse").gameObject;
				attack_button1 = GameObject.Find ("attack_Touch").gameObject;
				
				jump1 = GameObject.Find("Jump_Touch").gameObject;
				jump2 = GameObject.Find("Jump_Mouse").gameObject;
				
				attack_button1.SetActive(false);
				attack_button2.SetActive(true);
				
				jump1.SetActive(false);
				jump2.SetActive(true);

			}

			GameObject.Find ("Gameplay Script").GetComponent<GamePlay_Script> ().buttons_again_for_dog ();
		}
	}
	

	IEnumerator delayed_Complete()
	{
		yield return new WaitForSeconds(1f);
		this.gameObject.GetComponent<SWS.splineMove>().Stop();
		yield return new WaitForSeconds(2f);
		GameObject.Find ("Gameplay Script").GetComponent<GamePlay_Script> ().level_complete_dailoug ();
	}


	IEnumerator turn_on_attack()
	{
		// Level2 leaves its attack button interactable here. Level3 and Level7 turn off the active
		// button for the two seconds before once clears.
		if (Application.loadedLevelName == "Level2") {

			attack_button.GetComponent<Button>().interactable=true;

		}

		if(Application.loadedLevelName == "Level3" || Application.loadedLevelName=="Level7"){

			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			{
				attack_button1.GetComponent<Button>().interactable=false;
			}
			else if (Application.loadedLevelName != "Level7")
			{
					attack_button2.GetComponent<Button>().interactable=false;
			}
		}

		// Keeping once true during this wait stops OnTriggerStay from firing a new catch on each
		// physics step.
		yield return new WaitForSeconds (2f);

		once = false;
	}
	

	void OnTriggerExit (Collider col)
	{
		// Mirrors OnTriggerEnter, turning the same buttons off.
		if (col.transform.root.tag == "K9_Dog") {//the dog has left the Thief
			
			
			if (Application.loadedLevelName == "Level2") {
				attack_button.GetComponent<Button>().interactable=false;
			}
			
			if(Application.loadedLevelName == "Level3" || Application.loadedLevelName=="Level7"){
				if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
				{
					attack_button1.GetComponent<Button>().interactable=false;
				}
				else if (Application.loadedLevelName != "Level7")
				{
					attack_button2.GetComponent<Button>().interactable=false;
				}
			}
			
		}
	}
}
