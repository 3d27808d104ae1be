/*
 * Copies six path arrays assigned in the inspector into static fields in Start, so other scripts
 * can read vehicle paths without holding a reference to this component.
 */
using UnityEngine;

public class StaticVariables : MonoBehaviour
{

		public Transform[] ambulanceLeftPath;
		public Transform[] fordLeftPath;
		public Transform[] truckLeftPath;
		public Transform[] ambulanceRightPath;
		public Transform[] fordRightPath;
		public Transform[] truckRightPath;

		// static values
		public static Transform[] ambulanceLeftPoints = null;
		public static Transform[] fordLeftPoints;
		public static Transform[] truckLeftPoints;
		public static Transform[] ambulanceRightPoints;
		public static Transform[] fordRightPoints;
		public static Transform[] truckRightPoints;
		public static int vehicleNumber;

		private void Start ()
		{
		// Until this Start runs, the statics keep their defaults, so code reading them earlier,
		// such as another object's Awake, gets null.
		ambulanceLeftPoints = ambulanceLeftPath;
		fordLeftPoints = fordLeftPath;
		truckLeftPoints = truckLeftPath;
		ambulanceRightPoints = ambulanceRightPath;
		fordRightPoints = fordRightPath;
		truckRightPoints = truckRightPath;
		}
	
		private void Update ()
		{
		}	
}
