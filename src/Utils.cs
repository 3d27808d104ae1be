/*
 * Static helpers that map values authored for a 960x640 screen to the current resolution, plus key
 * and network checks.
 */
using UnityEngine;

public class Utils
{
		public static float getX (float valX)
		{
				// The multiply and divide by 100 cancel, so this is valX/960 of the width: 480 on
				// a 1920-wide screen gives 960.
				float val = (valX / 960.0f) * 100.0f;
		
				return (val / 100.0f) * Screen.width;
		}

		public static float getY (float valY)
		{
				float val = (valY / 640.0f) * 100.0f;
		
				return (val / 100.0f) * Screen.height;
		}
	
		// get the back key press on all OS
		public bool isBackKeyPressed ()
		{
				return Input.GetKeyDown (KeyCode.Escape);
		}

		/// <summary>
		/// Same formula as getX.
		/// </summary>
		public static float percX (float valX)
		{
				float val = (valX / 960.0f) * 100.0f;
		
				return (val / 100.0f) * Screen.width;
		}

		public static float percY (float valY)
		{
				float val = (valY / 640.0f) * 100.0f;
		
				return (val / 100.0f) * Screen.height;
		}
		
		public static Vector3 getVector3(Vector3 vect) {
			
		
			// Factor is (2/3)·(width/height): 1 at 960x640, about 1.185 at 1920x1080.
			vect.x = ((vect.x * 640.0f)/960.0f)*Screen.width/Screen.height;
			
			return vect;
			
		}
		
		public static void makeMultiresObject(Transform obj) {
			 float scaleX = obj.localScale.x;
			
			// Scale and local position x both get the getVector3 factor, so the object's width and
			// offset scale together.
			float newScaleX = ((scaleX*640.0f)/960.0f)*Screen.width/Screen.height;
			
			obj.localScale = new Vector3(newScaleX,obj.localScale.y,obj.localScale.z);
			
			float posX = obj.localPosition.x;
			
			float newPosX = ((posX*640.0f)/960.0f)*Screen.width/Screen.height;
			obj.localPosition = new Vector3(newPosX,obj.localPosition.y,obj.localPosition.z);
		}
		
		public static float getMultiObjectX(Transform obj) {
			float scaleX = obj.localScale.x;
			
			float newScaleX = ((scaleX*640.0f)/960.0f)*Screen.width/Screen.height;
		
			return newScaleX;	
				
		}
		
		public static float getMultiObjectY(Transform obj) {
			float scaleY = obj.localScale.y;
			
			// Factor here is 1.5·(width/height), giving 2.25 at 960x640.
			float newScaleY = ((scaleY*960)/640.0f)*Screen.width/Screen.height;
			
			return newScaleY;	
				
		}
		
		public static float getMultiObjPosX(float x) {
			
			float newPosX = ((x*640.0f)/960.0f)*Screen.width/Screen.height;
			return newPosX;
			
		}
		
		public static bool isInternetConnected ()
		{
				// Either LAN or carrier reachability counts as connected; NotReachable returns
				// false.
				return
			(
					Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork 
					|| Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork);
		}
	
}
