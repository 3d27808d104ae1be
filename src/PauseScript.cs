/*
 * Runs the pause overlay. Start hooks four DialogButton touch events to handlers and picks the
 * sound button's sprite from this object's AudioSource mute state. Resume restores the time scale,
 * clears FPSInputController.pauseBool and brings back the buttons panel. Home and restart hide the
 * score and time panels and load another scene; home also resets the time scale first.
 */
using UnityEngine;

public class PauseScript : MonoBehaviour {
	public GameObject resumeButtom;
	public GameObject homeButton;
	public GameObject pauseDialog;
	public GameObject soundButton;
	public GameObject restartButton;
	public GameObject loadingDialog;
	public GameObject buttonsDialog;
	public GameObject scoreDialog;
	public GameObject timeDialog;
	// Use this for initialization
	void Start () {
		// Each of these objects must carry a DialogButton component, since GetComponent is
		// dereferenced directly.
		resumeButtom.GetComponent<DialogButton>().TouchDown_Click_Event += resumeGame;
		homeButton.GetComponent<DialogButton>().TouchDown_Click_Event += homeScreen;
		soundButton.GetComponent<DialogButton>().TouchDown_Click_Event += soundButtonClick;
		restartButton.GetComponent<DialogButton>().TouchDown_Click_Event += restartButtonClick;
		
		// The icon is chosen from this object's own AudioSource mute state, so it matches whatever
		// state soundButtonClick last left.
		if (audio.mute) {
			SpriteRenderer sr = this.soundButton.transform.GetComponent<SpriteRenderer>();
			
			sr.sprite = Resources.Load("sound_off_button",typeof(Sprite)) as Sprite;
			
		} else {
			SpriteRenderer sr = this.soundButton.transform.GetComponent<SpriteRenderer>();
			
			sr.sprite = Resources.Load("sound_on_button",typeof(Sprite)) as Sprite;
			
		}
		// The loading panel stays hidden until restartButtonClick shows it.
		loadingDialog.SetActive(false);
	}
	
	public void resumeGame(GameObject sender){

		// A time scale of 1 lets game time run again; pauseBool is the static flag
		// FPSInputController exposes.
		Time.timeScale = 1;
		pauseDialog.SetActive(false);
		FPSInputController.pauseBool = false;
		buttonsDialog.SetActive (true);
	}
	public void homeScreen(GameObject sender) {
		// Time.timeScale is global and survives a scene load, so it is reset before loading
		// Splash.
		Time.timeScale = 1;
		setObjectVisibilty (false);
		Application.LoadLevel("Splash");
	}
	
	/// <summary>
	/// Flips the shared mute flag: sound on plays every AudioSource found in the scene, this one
	/// included, and sound off pauses them.
	/// </summary>
	public void soundButtonClick(GameObject sender) {
		AudioSource[] sounds = FindObjectsOfType<AudioSource>();
		
		Debug.Log("in Sound Button");
		// The mute flag is read before it is flipped, so this branch handles leaving the muted
		// state.
		if(audio.mute) {
			for( int i=0;i<sounds.Length;i++){
				sounds[i].Play();
			}
			audio.mute = false;
			
			SpriteRenderer sr1 = this.soundButton.transform.GetComponent<SpriteRenderer>();
			
			sr1.sprite = Resources.Load("sound_on_button",typeof(Sprite)) as Sprite;
		} else {
			for( int i=0;i<sounds.Length;i++){
				sounds[i].Pause();
			}
			
			SpriteRenderer sr = this.soundButton.transform.GetComponent<SpriteRenderer>();
			
			sr.sprite = Resources.Load("sound_off_button",typeof(Sprite)) as Sprite;
			audio.mute = true;
		}

	}
	
	public void restartButtonClick(GameObject sender) {
		// Shown before the load call so it is visible while level_6 loads.
		loadingDialog.SetActive(true);
		setObjectVisibilty (false);
		Application.LoadLevel ("level_6");
	}

	/// <summary>
	/// Only the score and time panels are toggled; both handlers that call this pass false.
	/// </summary>
	public void setObjectVisibilty(bool visibility) {
		scoreDialog.SetActive (visibility);
		timeDialog.SetActive (visibility);
	}
}
