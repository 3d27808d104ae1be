/*
 * After a frame delay, advances this object along the iTween path dynamicPath1 each frame and
 * turns it to face a point slightly ahead.
 */
using UnityEngine;

public class SplashScript : MonoBehaviour
{
		public Transform[] dynamicPath1;
		public float percentage;
		public float speed = 0.003f;
		internal float speedtoAdded = 0.05f;
		public Transform Myself;
		internal bool isRunningAnimation;
		public int timeDelayToMove;
		internal int timeHasSpend;

		private void Start ()
		{
		}
	
		private void Update ()
		{
				timeHasSpend++;
				if (timeHasSpend < timeDelayToMove) {
						return;
				}
			
				if (gameObject != null) {
						percentage += speed;
						iTween.PutOnPath (gameObject, dynamicPath1, percentage);
						transform.LookAt (iTween.PointOnPath (dynamicPath1, percentage + speedtoAdded));
				}
				// With speed 0.003, a lap reaches 0.85 after about 284 frames, then restarts at
				// the path's start.
				if (percentage >= 0.85f) {
						percentage = 0;
				}
		}
}
