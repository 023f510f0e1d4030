/*
 * Static helpers that map coordinates from fixed design resolutions to the current screen, plus a
 * back-key check and a reachability check. Positions use an 800x480 reference; object scales and x
 * offsets use 960x640 scaled by the screen aspect.
 */
using UnityEngine;

public class Utils  {

	public static float getX(float valX)
	{
						// The percent steps cancel out, leaving valX / 800 of the screen width; a
						// design x of 400 on a 1920-wide screen gives 960.
						return ((valX/ 800f * 100f ) / 100) * Screen.width;
	}
	public static float getY(float valY)
	{
		return ((valY/ 480f * 100f ) / 100) * Screen.height;
	}	
	/// <summary>
	/// An instance method, unlike the rest, so callers need a Utils object; it is true only on the
	/// frame Escape goes down.
	/// </summary>
	public bool isBackKeyPressed()
	{
		
						if (Input.GetKeyDown (KeyCode.Escape)) {
								return true;
						} else {
								return false;
						}
		
	}
	
	/// <summary>
	/// Same arithmetic as getX; percY likewise matches getY.
	/// </summary>
	public static float percX(float valX)
	{
						return ((valX/ 800f * 100f ) / 100) * Screen.width;
	}
	public static float percY(float valY)
	{
		return ((valY/ 480f * 100f ) / 100) * Screen.height;
	}	
	public static Vector3 getVector3(Vector3 vect)
	{
						// Scales x by the current aspect over 800:480; at 1920x1080 this is 0.6 *
						// 1.778 ≈ 1.067.
						vect.x = vect.x * 480f / 800f * Screen.width / Screen.height;

						return vect;
	}
	public static void makeMultiresObject(Transform obj)
	{
		// The factor is (640/960) * aspect: 1 on a 3:2 screen and about 1.185 at 16:9; y and z
		// stay unchanged.
		float scaleX = obj.localScale.x * 640f / 960f * Screen.width / Screen.height;

		obj.localScale=new Vector3(scaleX,obj.localScale.y,obj.localScale.z);

		float posx = obj.localPosition.x * 640f / 960f * Screen.width / Screen.height;

		obj.localPosition = new Vector3 (posx, obj.localPosition.y, obj.localPosition.z);
	}

	public static float getMultiObjectX(Transform obj)
	{
		return obj.localScale.x * 640f / 960f * Screen.width / Screen.height;
	}

	public static float getMultiObjectY(Transform obj)
	{
		// Here the ratio is 960/640, so the factor is 1.5 * aspect, not aspect / 1.5.
		return obj.localScale.y * 960f / 640f * Screen.width / Screen.height;
	}

	public static float getMultiObjPosX(float x)
	{
		return x * 640f / 960f * Screen.width / Screen.height;
	}

	public static bool isInternetConnected()
	{
		// Any reachability other than NotReachable counts as connected.
		if(Application.internetReachability==NetworkReachability.NotReachable)
			return false;
		else
			return true;
	}

	
	

}
