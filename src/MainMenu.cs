/*
 * Main menu: Start hooks the play, more and rate buttons' touch events to handlers that load the
 * level_6 scene or open store links, and seeds the saved total score on first launch.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	
	public GameObject playButton;
	public GameObject moreButton;
	public GameObject rateUsButton;
	public GameObject splashDialog;
	public GameObject loadingDialog;

	void Awake()
	{

	}
	// Use this for initialization
	void Start () {
		playButton.GetComponent<DialogButton>().TouchDown_Click_Event += startGame;
		moreButton.GetComponent<DialogButton>().TouchDown_Click_Event += moreGame;
		rateUsButton.GetComponent<DialogButton>().TouchDown_Click_Event += RateUS;
		// A missing FirstRun key reads as 0, so the first launch takes the else branch, which
		// zeroes the score and sets the flag.
		if(PlayerPrefs.GetInt("FirstRun") == 1){
			int coinNum = PlayerPrefs.GetInt("total_score");
		}
		else{
			//set default score 0
			PlayerPrefs.SetInt("total_score", 0);
			PlayerPrefs.SetInt("FirstRun", 1);
		}

	}
	
	void startGame(GameObject sender){
		// The loading dialog replaces the splash before the scene load begins.
		loadingDialog.SetActive(true);
		splashDialog.SetActive(false);
		Application.LoadLevel("level_6");
	}
	
	void moreGame(GameObject sender){
		Application.OpenURL(AdNetworkID_Android.MORE_APPS_URL);
	}
	void RateUS(GameObject sender){
		Application.OpenURL(AdNetworkID_Android.Rate_US_URL);
	}
}
