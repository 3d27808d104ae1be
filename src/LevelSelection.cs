using UnityEngine;

//This class will handle all of level selection logic
public class LevelSelection : MonoBehaviour {

	/// <summary>
	/// Level menu: level one is always open, and levels two to five unlock when their saved key
	/// equals 1.
	/// </summary>
	public GameObject levelOne;
	public GameObject levelTwo;
	public GameObject levelThree;
	public GameObject levelFour;
	public GameObject levelFive;
	
	public GameObject lockedTwo;
	public GameObject lockedThree;
	public GameObject lockedFour;
	public GameObject lockedFive;
	
	public GameObject levelOneDialog;
	public GameObject levelTwoDialog;
	public GameObject levelThreeDialog;
	public GameObject levelFourDialog;
	public GameObject levelFiveDialog;
	// levelOne layer's Buttons Go here
	public GameObject closeBtn1;
	public GameObject goHuntBtn1;
	// levelTwo layer's Buttons Go here
	public GameObject closeBtn2;
	public GameObject goHuntBtn2;
	// levelThree layer's Buttons Go here
	public GameObject closeBtn3;
	public GameObject goHuntBtn3;
	// levelFour layer's Buttons Go here
	public GameObject closeBtn4;
	public GameObject goHuntBtn4;
	// levelFive layer's Buttons Go here
	public GameObject closeBtn5;
	public GameObject goHuntBtn5;
	


	public GameObject loadingDialog;
	public GameObject backBtn;


	
	void Awake() { 
		//Cache the interstitial ad early so it shows without waiting
		Chartboost.CBBinding.cacheInterstitial(); 
	}
	
	// Use this for initialization
	void Start () {
		// this is default setup for saved score values
		PlayerPrefs.SetInt("score", 1);
		// Best score 100 and total score 0 are stored only while nothing has been saved under them.
		if(!PlayerPrefs.HasKey("best_score")) PlayerPrefs.SetInt("best_score", 100);
		if(!PlayerPrefs.HasKey("total_score")) PlayerPrefs.SetInt("total_score", 0);

		// basic setup for displaying each layer.
		levelOneDialog.SetActive(false);
		levelTwoDialog.SetActive(false);
		levelThreeDialog.SetActive(false);
		levelFourDialog.SetActive(false);
		levelFiveDialog.SetActive(false);
		loadingDialog.SetActive(false);

		//Main Button Actions
		levelOne.GetComponent<DialogButton>().TouchDown_Click_Event += SelectLevelOne;
		// Main buttons are wired once per menu load; popup buttons are wired when a popup opens.
		levelTwo.GetComponent<DialogButton>().TouchDown_Click_Event += SelectLevelTwo;
		levelThree.GetComponent<DialogButton>().TouchDown_Click_Event += SelectLevelThree;
		levelFour.GetComponent<DialogButton>().TouchDown_Click_Event += SelectLevelFour;
		levelFive.GetComponent<DialogButton>().TouchDown_Click_Event += SelectLevelFive;
		
		backBtn.GetComponent<DialogButton>().TouchDown_Click_Event += HomeScreen;

		//Ceck which level has already been cleared.
		if(PlayerPrefs.GetInt("LevelTwo") == 1)
		{
			// Key value 1 unlocks; a key that was never saved reads 0 and keeps the locked cover.
			levelTwo.SetActive(true);
			lockedTwo.SetActive(false);
		}
		else {
			// Button and locked cover toggle as a pair, so exactly one of them shows.
			levelTwo.SetActive(false);
			lockedTwo.SetActive(true);
		}
		if(PlayerPrefs.GetInt("LevelThree") == 1)
		{
			levelThree.SetActive(true);
			lockedThree.SetActive(false);
		}
		else {
			levelThree.SetActive(false);
			lockedThree.SetActive(true);
		}
		if(PlayerPrefs.GetInt("LevelFour") == 1)
		{
			levelFour.SetActive(true);
			lockedFour.SetActive(false);
		}
		else {
			levelFour.SetActive(false);
			lockedFour.SetActive(true);
		}
		if(PlayerPrefs.GetInt("LevelFive") == 1)
		{
			levelFive.SetActive(true);
			lockedFive.SetActive(false);
		}
		else {
			levelFive.SetActive(false);
			lockedFive.SetActive(true);
		}
	}

	// First Lavel Pop Up boundries
	private void SelectLevelOne(GameObject sender){
		// Opens the popup; its close and hunt buttons respond only after this subscribes them.
		levelOneDialog.SetActive (true);
		closeBtn1.GetComponent<DialogButton> ().TouchDown_Click_Event += oneCloseBtn;
		goHuntBtn1.GetComponent<DialogButton> ().TouchDown_Click_Event += oneHuntBtn;
	}

	// Second Level Pop Up boundries
	private void SelectLevelTwo(GameObject sender){
		levelTwoDialog.SetActive(true);
		closeBtn2.GetComponent<DialogButton> ().TouchDown_Click_Event += twoCloseBtn;
		goHuntBtn2.GetComponent<DialogButton> ().TouchDown_Click_Event += twoHuntBtn;
	}

	// Third Level Pop Up boundries
	private void SelectLevelThree(GameObject sender){
		levelThreeDialog.SetActive(true);
		closeBtn3.GetComponent<DialogButton> ().TouchDown_Click_Event += threeCloseBtn;
		goHuntBtn3.GetComponent<DialogButton> ().TouchDown_Click_Event += threeHuntBtn;
	}

	// Fourth Level Pop Up boundries
	private void SelectLevelFour(GameObject sender){
		levelFourDialog.SetActive(true);
		closeBtn4.GetComponent<DialogButton> ().TouchDown_Click_Event += fourCloseBtn;
		goHuntBtn4.GetComponent<DialogButton> ().TouchDown_Click_Event += fourHuntBtn;
	}

	// Fifth Level Pop Up boundries
	private void SelectLevelFive(GameObject sender){
		levelFiveDialog.SetActive(true);
		closeBtn5.GetComponent<DialogButton> ().TouchDown_Click_Event += fiveCloseBtn;
		goHuntBtn5.GetComponent<DialogButton> ().TouchDown_Click_Event += fiveHuntBtn;
	}

	// Level One Pop Up Close button.
	private void oneCloseBtn(GameObject sender){
		// Closing only hides the popup; its buttons stay subscribed.
		levelOneDialog.SetActive (false);
	}

	//Level One Pop Up Hunt Button.
	//Load level with loading Icon.
	private void oneHuntBtn(GameObject sender){
		// The popup is hidden and the loading dialog shown before LoadLevel; scenes Level_1 to
		// Level_5 must be in the build.
		levelOneDialog.SetActive (false);
		loadingDialog.SetActive(true);
		Application.LoadLevel ("Level_1");
	}
	
	// Level Two Pop Up Close button.
	private void twoCloseBtn(GameObject sender){
		levelTwoDialog.SetActive (false);
	}
	
	//Level Two Pop Up Hunt Button.
	//Load level with loading Icon.
	private void twoHuntBtn(GameObject sender){
		levelTwoDialog.SetActive (false);
		loadingDialog.SetActive(true);
		Application.LoadLevel ("Level_2");
	}

	// Level Three Pop Up Close button.
	private void threeCloseBtn(GameObject sender){
		levelThreeDialog.SetActive (false);
	}
		
	//Level Three Pop Up Hunt Button.
	//Load level with loading Icon.
	private void threeHuntBtn(GameObject sender){
		levelThreeDialog.SetActive (false);
		loadingDialog.SetActive(true);
		Application.LoadLevel ("Level_3");
	}
	
	// Level Four Pop Up Close button.
	private void fourCloseBtn(GameObject sender){
		levelFourDialog.SetActive (false);
	}
	
	//Level Four Pop Up Hunt Button.
	//Load level with loading Icon.
	private void fourHuntBtn(GameObject sender){
		levelFourDialog.SetActive (false);
		loadingDialog.SetActive(true);
		Application.LoadLevel ("Level_4");
	}
	
	// Level Five Pop Up Close button.
	private void fiveCloseBtn(GameObject sender){
		levelFiveDialog.SetActive (false);
	}
	
	//Level Five Pop Up Hunt Button.
	//Load level with loading Icon.
	private void fiveHuntBtn(GameObject sender){
		levelFiveDialog.SetActive (false);
		loadingDialog.SetActive(true);
		Application.LoadLevel ("Level_5");
	}

	//DefaultMenu Button
	private void HomeScreen(GameObject sender)
	{
		// Unlike the hunt buttons, this loads without showing the loading dialog.
		Application.LoadLevel("Splash");
	}
}
