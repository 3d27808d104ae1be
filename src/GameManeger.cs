/*
 * Each frame spawns level-one vehicles and runs a countdown whose time-up ends the game. Game over
 * shows an interstitial ad, saves the best and total scores in PlayerPrefs, hooks the dialog
 * buttons to scene loads, and freezes time. The score is the static AS_Bullet.oldPoints, reset in
 * Start and shown every frame.
 */
using UnityEngine;

/// <summary>
/// This class will handle all of game logics.
/// </summary>
public class GameManeger : MonoBehaviour {

	public Transform Goal;
	public Camera gunCam;
	public GameObject levelComp;
	public GameObject gameOver;
	public GameObject gameTimer;
	public GameObject timerDialog;
	public GameObject loadingDialog;
	public GameObject scoreDialog;
	public GameObject gORetryBtn;
	public GameObject gOHomeBtn;
	public GameObject nLnextLevelBtn;
	public GameObject nLRetryBtn;
	public GameObject gameOverBestScoreText;
	public GameObject gameOverYourScoreText;

	//Sounds effects
	public AudioClip deadSound ;
	public AudioClip levelCompSound;

	public int levelNo = 1;
	
	
	private float minutes ;
	private float seconds;
	private float miliseconds;
	private int timer;
	private bool playOnce = true;
	private int tempTime;

	//Level One
	public GameObject ambulancePrefeb;
	public GameObject fordPrefeb;
	public GameObject truckPrefeb;
	public Transform carInitialPosition;
	/// <summary>
	/// Frames since the last spawn; starting at 67, above 50, makes the first vehicle appear on the
	/// first frame.
	/// </summary>
	internal int vehecleWaitTime = 67;
	internal int totalVehicalCreted = 0;
	//points
	public GameObject textofPoints ;

	void Start () {
		AS_Bullet.oldPoints = 0;
		// Time.timeScale carries over scene loads, and the end screens set it to 0, so a new level
		// resets it here.
		Time.timeScale = 1f ;
		levelComp.SetActive(false);
		gameOver.SetActive(false);
		timerDialog.SetActive(true);
		scoreDialog.SetActive(true);
		loadingDialog.SetActive(false);
		// for level changes, you can chagne numbers accrdingly.
		if (levelNo == 1) {
			minutes = 2f;
			tempTime = 120 ;
		}

		FPSInputController.levelRunning = true;
		FPSInputController.pauseBool = false;

	}


	void Update () {
		createLevel1Logic ();
		GameTimer ();

	}

	//Level One
	private void createLevel1Logic() {
		vehecleWaitTime ++ ;
		if (vehecleWaitTime > 50 && totalVehicalCreted < 90) {
			totalVehicalCreted ++ ;
			// Gives 1, 2 or 3 with equal chance.
			int i = getRandomValue(1, 3);

			if( i == 1) {
				Instantiate(ambulancePrefeb, carInitialPosition.position, carInitialPosition.rotation);
				// The reset value sets the gap before the next spawn, which comes once the counter
				// passes 50. An ambulance waits 51 frames, a Ford 31, and a truck 131, starting
				// from -80.
				vehecleWaitTime = 0;
			} else if( i == 2) {
				Instantiate(fordPrefeb, carInitialPosition.position, carInitialPosition.rotation);
				vehecleWaitTime = 20;
			} else{
				Instantiate(truckPrefeb, carInitialPosition.position, carInitialPosition.rotation);
				vehecleWaitTime = -80;
			}
		}

	}

	private void GameTimer(){
		// Whole seconds since load, so this equals tempTime (120 for level one) on every frame of
		// that second.
		timer = (int)Time.timeSinceLevelLoad;
		if(timer == tempTime)
		{   
			Invoke("boolGameOver",1.5f);
		}
		else if (miliseconds <= 0 )
		{
			// miliseconds falls by 100 per second, so one tick runs per elapsed second. On the
			// first frame minutes is 2 and seconds is 0, so the display starts at 1:59.
			if (seconds <= 0 )
			{
				minutes -- ;
				seconds = 59;
			}
			else if (seconds >= 0 )
			{
				seconds -- ;
			}
			
			
			miliseconds = 100f ;
			
		}
		miliseconds -= Time.deltaTime * 100f;
		
		// Seconds keep two digits: five seconds show as 1:05.
		gameTimer.GetComponent<TextMesh>().text = string.Format("{0}:{1:00}", (int)minutes , (int)seconds);

		increasePoints ();
	}

	private void boolGameOver()
	{
		// GameTimer queues this on every frame of the last second; the first run drops the rest.
		CancelInvoke("boolGameOver");
		AdNetworkID_Android.LoadAdNetworks();
		AdMob.showInterstitial();
		Debug.Log("### Ads    Loaded AdNetworks");
		gameOver.SetActive(true);
		GameOver();
		timerDialog.SetActive(false);
		scoreDialog.SetActive(false);
		FPSInputController.levelRunning = false;
		if ( gunCam != null )
		{
			// Destroy on a Camera removes just that component, not its GameObject.
			Destroy(gunCam);
		}
		Time.timeScale = 0f ;
		
		// playOnce is shared by both end paths, so only the first ending plays a sound.
		if( playOnce )
		{
			audio.PlayOneShot(deadSound);
			playOnce = false;
		}
	}

	private void boolCompleteLevel()
	{
		levelComp.SetActive(true);
		LevelComplete();
		timerDialog.SetActive(false);
		scoreDialog.SetActive(false);
		FPSInputController.levelRunning = false;
		if ( gunCam != null )
		{
			Destroy(gunCam);
		}
		Time.timeScale = 0f ;
		
		
		if( playOnce )
		{
			audio.PlayOneShot(levelCompSound);
			playOnce = false;
		}
	}
	
	private void LevelComplete()
	{
		nLnextLevelBtn.GetComponent<DialogButton>().TouchDown_Click_Event += NextLevel;
		nLRetryBtn.GetComponent<DialogButton>().TouchDown_Click_Event += RetryGame;
	}
	
	private void GameOver()
	{
		// GetInt returns 0 for a missing key. Best is replaced only by a higher score, and total
		// grows by this game's score at each game over.
		int lastBestPoints = PlayerPrefs.GetInt("best_score");
		int lastAddPoints = PlayerPrefs.GetInt("total_score");
		if(AS_Bullet.oldPoints > lastBestPoints)
		{
			PlayerPrefs.SetInt("best_score", AS_Bullet.oldPoints);
		}
		gameOverYourScoreText.GetComponent<TextMesh>().text = AS_Bullet.oldPoints.ToString();
		gameOverBestScoreText.GetComponent<TextMesh>().text = PlayerPrefs.GetInt("best_score").ToString();
		PlayerPrefs.SetInt("total_score", (lastAddPoints + AS_Bullet.oldPoints));

		gORetryBtn.GetComponent<DialogButton>().TouchDown_Click_Event += RetryGame;
		gOHomeBtn.GetComponent<DialogButton>().TouchDown_Click_Event += HomeScreen;
	}

	private void NextLevel(GameObject sender)
	{
		loadingDialog.SetActive(true);
		hideEveryElelment();
		Application.LoadLevel("splash");
	}

	//From Reload Button
	public void RetryGame(GameObject sender)
	{
		loadingDialog.SetActive(true);
		hideEveryElelment ();
		Application.LoadLevel ("level_6");
	}

	//From HomeScreen Button
	public void HomeScreen(GameObject sender)
	{
		loadingDialog.SetActive(true);
		hideEveryElelment();
		Application.LoadLevel("Splash");
	}

	private void increasePoints() {
		textofPoints.GetComponent<TextMesh>().text = AS_Bullet.oldPoints.ToString();
	}
	//Hide Every Elements
	private void hideEveryElelment(){
		scoreDialog.SetActive(false);
		timerDialog.SetActive(false);
		scoreDialog.SetActive (false);
		gameOverBestScoreText.SetActive(false);
		gameOverYourScoreText.SetActive(false);
		levelComp.SetActive(false);
		gameOver.SetActive(false);
		gameTimer.SetActive (false);
	}

	// this function will create a random between numbers.
	private int getRandomValue(int minimum, int maximum) {
		// The integer Random.Range excludes its maximum, so adding 1 makes maximum reachable.
		int value = Random.Range(minimum, maximum + 1);
		return value;
	}
}
