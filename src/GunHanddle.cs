using UnityEngine;

/// <summary>
/// The player's gun: shoots bullets along the player's aim and zooms the gun camera.
/// </summary>
public class GunHanddle : MonoBehaviour {

	public GameObject bullet;
	public Camera gunCamera;
	public float normalFieldOfView = 60f;
	public float zoomFieldOfView = 30f;
	public float zoomStep = 10f;

	private bool zoomed;
	private int zoomLevel;

	public void Shoot () {
		Instantiate(bullet, transform.position, transform.rotation);
	}

	/// <summary>
	/// Switches between the normal and the zoomed field of view.
	/// </summary>
	public void Zoom () {
		zoomed = !zoomed;
		ZoomAdjust (0);
	}

	/// <summary>
	/// One step narrower per +1 while zoomed; the steps are kept through Zoom.
	/// </summary>
	public void ZoomAdjust (int steps) {
		zoomLevel += steps;
		gunCamera.fieldOfView = zoomed ? zoomFieldOfView - zoomLevel * zoomStep : normalFieldOfView;
	}
}
