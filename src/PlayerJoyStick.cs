/*
 * Moves a player from an on-screen stick. Each frame Update reads touch, mouse or keys,
 * moveJoyStick keeps the stick's transform within a small radius of its start position and picks a
 * speed and a walk clip from the offset, and moveHorseWithRotation turns the player and moves its
 * CharacterController. Space and D only set request flags, which Update turns into jump and attack
 * coroutines; while one runs, isJumping or isAttacking skips the touch branch and stops clip
 * changes. runIdleAnim and runWalkAnim store the last looping clip so those coroutines can restore
 * it. Start must run first, because it fills the clip arrays and caches the rest position.
 */
using UnityEngine;
using System.Collections;

public class PlayerJoyStick : MonoBehaviour
{
	public Transform player;
	float speed = 1;
	public float playerSpeed = 0.5f;
	public float maxJoyDelta = 0.05f;
	public bool isMovingBackWard;
	/// <summary>
	/// Rest position of the stick. moveJoyStick subtracts it from the pointer divided by the screen
	/// size, so it is read in normalized 0 to 1 screen units.
	/// </summary>
	Vector3 joystickOrigionalpos;
	Vector3 joyDelta;
	Transform joyTrans;
	public bool isJoyStickTouched;
	float distanceSpeed;
	public GameObject playerObj;
	public GameObject MainCamera;
	public string[] AnimationClipsIdle;
	public string[] AnimationClipsWalk;
	public string jumpAnimation;
	public int animIndex = 1;
	private Vector3 TouchPosition;
	private CharacterController controller;
	private int fingerId;
	AudioScript mAudioScript;
	bool isJumping;
	// Use this for initialization
	void Start () 
	{
		joyTrans = transform;
		joystickOrigionalpos = transform.position;
		controller = player.gameObject.GetComponent<CharacterController>(); 

		AnimationClipsIdle= new string[3];
		AnimationClipsIdle[0]="idle";
		AnimationClipsIdle[1]="idle";
		AnimationClipsIdle[2]="idle";
		
		AnimationClipsWalk= new string[3];
		AnimationClipsWalk[0]= "walk";
		AnimationClipsWalk[1]= "run";
		AnimationClipsWalk[2]= "walk2";

		jumpAnimation = "Jump";
		mAudioScript = GameObject.Find ("HudCamera").GetComponent<AudioScript> ();
		controller = player.GetComponent<CharacterController>();
	}

	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Space))
		{
			isJumping_call_anim();
		}

		if(Input.GetKeyDown(KeyCode.D))
		{
			isAttacking_call_anim();
		}

		// The flag is cleared before the coroutine starts, so each request starts exactly one
		// coroutine.
		if(jumpRequested)
		{
			jumpRequested = false;
			StartCoroutine(call_jump_animation());
		}

		if(attackRequested)
		{
			attackRequested = false;
			StartCoroutine(call_attack_animation());
		}
		if((Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) && 
		   !isJumping && !isAttacking)
		{
			// This is reset every frame and set again only by a touch that hits the stick texture
			// in this frame; the !isJoyStickTouched test keeps the first such touch.
			isJoyStickTouched = false;
			for(int i = 0; i < Input.touchCount; ++i) 
			{
				if (guiTexture != null)
				{
					if (guiTexture.HitTest(Input.GetTouch(i).position) && !isJoyStickTouched) 
					{
						TouchPosition = Input.GetTouch(i).position;
						isJoyStickTouched = true;
						fingerId = Input.GetTouch(i).fingerId;
					}
				}
				
				if(Input.GetTouch(i).phase == TouchPhase.Ended) 
				{
					if(Input.GetTouch(i).fingerId == fingerId)
					{
						isJoyStickTouched = false;
						joyTrans.position = joystickOrigionalpos;
						fingerId = -1;
						runIdleAnim();
					}
				}
			}
		}
		
		else if(Input.GetMouseButtonDown(0))
		{
			if (guiTexture != null && guiTexture.HitTest(Input.mousePosition))
			{
				isJoyStickTouched = true;
				StaticVariables.isTouchPressed = true;
			}
		}
		
		else if(Input.GetMouseButtonUp(0))
		{
			isJoyStickTouched = false;
			joyTrans.position = joystickOrigionalpos;
			StaticVariables.isTouchPressed = false;
			runIdleAnim();
		}
		
		if(isJoyStickTouched)
		{
			// The stick works only while the pointer is in the left quarter of the screen. Past
			// that point the stick is released and the idle clip plays.
			if(Input.mousePosition.x < Screen.width / 4)
			{
				joyTrans.position = moveJoyStick();
				moveHorseWithRotation();
			}
			else
			{
				isJoyStickTouched = false;
				joyTrans.position = joystickOrigionalpos;
				runIdleAnim();
			}
		}
	}
	
	
	public void isJumping_call_anim()
	{
		jumpRequested = true;
	}
	bool jumpRequested;
	IEnumerator call_jump_animation()
	{
		isJumping = true;
		player.animation.Play(jumpAnimation);
		yield return new WaitForSeconds(.5f);
		// After 0.5 s the player is raised 0.67 units by setting its position directly. The
		// coroutine then waits the Jump clip's full length before replaying the stored clip, or
		// idle clip 2.
		player.GetComponent<CharacterController>().transform.localPosition =  new Vector3(player.position.x, player.position.y +.67f, player.position.z);
		yield return new WaitForSeconds(player.animation["Jump"].length);
		if(previous_State_ani!=null)
		{
			player.animation.Play(previous_State_ani);
		}
		else
		{
			player.animation.Play(AnimationClipsIdle[2]);
		}
		
		isJumping = false;
	}
	IEnumerator call_attack_animation()
	{
		isJoyStickTouched = false;
		isAttacking = true;
		player.animation.Play("attack");
		yield return new WaitForSeconds(player.animation["attack"].length);
		if(previous_State_ani!=null)
		{
			player.animation.Play(previous_State_ani);
		}
		else
		{
			player.animation.Play(AnimationClipsIdle[2]);
		}
		
		isAttacking = false;
	}
	
	public void isAttacking_call_anim()
	{
		attackRequested = true;
	}
	
	bool attackRequested;
	bool isAttacking;

	Vector3 moveJoyStick()
	{
		float pointerX = Input.mousePosition.x / Screen.width;
		float pointerY = Input.mousePosition.y / Screen.height;
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			pointerX = TouchPosition.x / Screen.width;
			pointerY = TouchPosition.y / Screen.height;
		}
		// Example: origin (0.1, 0.15), maxJoyDelta 0.05 and pointer (0.2, 0.15) give an offset of
		// (0.1, 0), which is clamped to (0.05, 0). joyPos is then (0.15, 0.15), joyDelta.z is 0.05
		// and distanceSpeed is 0.05, so speed becomes 1.5 and the walk clip plays.
		Vector3 joyPos = Vector3.ClampMagnitude(new Vector3(pointerX - joystickOrigionalpos.x, pointerY - joystickOrigionalpos.y, 0), maxJoyDelta) + joystickOrigionalpos;
		joyDelta = new Vector3(-1 * (joyPos.y - joystickOrigionalpos.y), 0, joyPos.x - joystickOrigionalpos.x);
		
		distanceSpeed = Vector3.Distance(joyPos,joystickOrigionalpos);
		
		// This reads the stick position from the previous frame, because Update assigns the
		// returned joyPos only after this method returns.
		if(joyTrans.position.y < .11)
			isMovingBackWard = true;
		else
			isMovingBackWard = false;
		
		// distanceSpeed cannot exceed maxJoyDelta, so with the default of 0.05 the branch for
		// values above 0.07 is not reached.
		if(distanceSpeed < .04 || isMovingBackWard)
		{
			speed = 2f;
			runWalkAnim (2);
		}
		else if(distanceSpeed >= .04 && distanceSpeed <= .07)
		{
			speed = 1.5f;
			runWalkAnim (0);
		}
		else if(distanceSpeed > .07)
		{
			speed = 3;
			runWalkAnim (1);
		}

		return joyPos;
	}

	string previous_State_ani;
	public void runIdleAnim()
	{
		previous_State_ani = AnimationClipsIdle[animIndex];
		if(!isJumping && !isAttacking)
			player.animation.Play(AnimationClipsIdle[animIndex]);
		// animIndex cycles 1, 2, 1, so idle index 0 is never chosen here.
		animIndex ++;
		if(animIndex > 2)
			animIndex = 1;
	}

	public void runWalkAnim(int walkIndex)
	{
		previous_State_ani = AnimationClipsWalk[walkIndex];
		if(!isJumping && !isAttacking)
			player.animation.Play(AnimationClipsWalk[walkIndex]);
	}

	public void moveHorseWithRotation()
	{
		player.Rotate(player.up * joyDelta.z * speed * 10);
		
		if(isMovingBackWard)
		{
			// Backward motion runs at a fixed 10 units per second. Forward speed is playerSpeed
			// times speed, for example 0.5 × 1.5 = 0.75 units per second.
			controller.Move(player.TransformDirection(Vector3.forward * Time.deltaTime * 10 *-1));
		}
		else 
		{
			controller.Move(player.TransformDirection(Vector3.forward * Time.deltaTime * playerSpeed * speed));
		}
	}	
}
