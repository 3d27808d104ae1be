/*
 * Turns screen touches and on-screen button taps into actions on the FPSController and GunHanddle
 * components on the same object. Awake caches both components; Start wires the fire, zoom and
 * pause buttons to handlers and builds the touch area. Update then feeds drag and touch directions
 * to the controller each frame.
 */
using UnityEngine;

[RequireComponent(typeof(FPSController))]
public class FPSInputController : MonoBehaviour
{
	/// <summary>
	/// Fetched in Awake without a RequireComponent check, so it is null unless a GunHanddle sits on
	/// the same object.
	/// </summary>
	GunHanddle gunHanddle;
	FPSController FPSmotor;

	TouchScreenVal touchMove;

	/// <summary>
	/// These three flags hold the current step of the three-press zoom cycle.
	/// </summary>
	private bool zoomBool = true;
	private bool zoomInBool;
	private bool zoomOutBool;

	public GameObject fireButton;
	public GameObject zoomButton;
	public GameObject pauseButton;
	public GameObject buttonsDialog;
	public GameObject pauseDialog;
	public GameObject timerDialog;
	/// <summary>
	/// Static, so it is shared by all instances, and Start never resets it.
	/// </summary>
	public static bool pauseBool;

	public static bool levelRunning = true;

	// Use this for initialization
	void Start ()
	{

		pauseDialog.SetActive (false);
		buttonsDialog.SetActive (true);
		timerDialog.SetActive (true);

		fireButton.GetComponent<DialogButton> ().TouchDown_Click_Event += ShootGun;
		zoomButton.GetComponent<DialogButton> ().TouchDown_Click_Event += ZoomGun;
		pauseButton.GetComponent<DialogButton> ().TouchDown_Click_Event += pauseGame;

		Application.targetFrameRate = 60;

		// The touch area is the left three quarters of the screen, using integer division: a width
		// of 1366 gives 3 * 1366 / 4 = 1024.
		touchMove = new TouchScreenVal (new Rect(0, 0, 3 * Screen.width / 4, Screen.height));

	}

	void Awake ()
	{
		FPSmotor = GetComponent<FPSController> ();
		gunHanddle = GetComponent<GunHanddle> ();
	}

	void Update ()
	{
		FPSmotor.Holdbreath (0);
		FPSmotor.Boost (1.4f);


		// Drag direction goes to Aim. Touch direction goes to Move with its y placed on the z
		// axis.
		Vector2 fliptouch = touchMove.OnDragDirection (true);
		FPSmotor.Aim (fliptouch);
		Vector2 touchInput = touchMove.OnTouchDirection (false);
		FPSmotor.Move (new Vector3 (touchInput.x, 0, touchInput.y));


		// Runs every frame, so this flag overrides any visibility TogglePause sets on
		// buttonsDialog; with levelRunning true the dialog reappears on the next frame even while
		// paused.
		if (levelRunning) {
			buttonsDialog.SetActive (true);
		} else {
			buttonsDialog.SetActive (false);
		}
	}

	public void ShootGun (GameObject sender)
	{
		gunHanddle.Shoot ();
	}

	public void ZoomGun (GameObject sender)
	{
		Zooming ();
	}

	public void pauseGame (GameObject sender)
	{
		TogglePause ();
	}

	private void Zooming ()
	{
		// First press calls Zoom, the second calls ZoomAdjust(1), and the third calls Zoom and
		// ZoomAdjust(-1), returning to the start.
		if (zoomBool) {
			gunHanddle.Zoom ();
			zoomBool = false;
			zoomInBool = true;
			zoomOutBool = false;
		} else {
			if (zoomInBool) {
				gunHanddle.ZoomAdjust (1);
				zoomBool = false;
				zoomInBool = false;
				zoomOutBool = true;
			} else {
				if (zoomOutBool) {
					gunHanddle.Zoom ();
					gunHanddle.ZoomAdjust (-1);
					zoomBool = true;
					zoomInBool = false;
					zoomOutBool = false;
				}
			}
		}
	}

	private void TogglePause ()
	{

		pauseBool = !pauseBool;

		if (pauseBool) {
			// A timeScale of 0 halts time-scaled motion, but Update still runs, so touch input
			// keeps reaching the controller.
			Time.timeScale = 0;
			pauseDialog.SetActive (true);
			buttonsDialog.SetActive (false);
			fireButton.SetActive (false);
			zoomButton.SetActive (false);
			SpriteRenderer theSpriteR = pauseButton.transform.GetComponent<SpriteRenderer>();
			// The button's sprite is loaded from Resources by name, so the asset must sit in a
			// Resources folder.
			theSpriteR.sprite = Resources.Load("play_button", typeof(Sprite)) as Sprite;
		} else {
			Time.timeScale = 1;
			pauseDialog.SetActive (false);
			buttonsDialog.SetActive (true);
			fireButton.SetActive (true);
			zoomButton.SetActive (true);
			SpriteRenderer theSpriteR = pauseButton.transform.GetComponent<SpriteRenderer>();
			theSpriteR.sprite = Resources.Load("pause_button", typeof(Sprite)) as Sprite;
		}
	   

	}
}
