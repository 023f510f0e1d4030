// Replacement for the path follower "splineMove" of a Unity path asset (SWS), which no registry serves: a small
// working stand-in with only the members the game's scripts call. It walks straight lines between waypoints.
using System.Collections.Generic;
using UnityEngine;

namespace SWS
{
	public class splineMove : MonoBehaviour
	{
		public List<Transform> waypoints = new List<Transform>();
		public float speed = 5;
		int next;
		bool paused, stopped;

		/// <summary>While enabled, not paused and not stopped, moves speed x Time.deltaTime toward the next waypoint.</summary>
		void Update()
		{
			if (paused || stopped || next >= waypoints.Count)
				return;
			Vector3 target = waypoints[next].position;
			transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
			if (transform.position == target)
				next++;
		}

		public void Pause() { paused = true; }
		public void Resume() { paused = false; }

		/// <summary>Ends the movement.</summary>
		public void Stop() { stopped = true; }

		public void ChangeSpeed(float value) { speed = value; }
		public void set_current_speed(float value) { speed = value; }
	}
}
