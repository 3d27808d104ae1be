/*
 * Each test starts a scene through Host, drives it with text commands or single Engine frames,
 * then checks scene objects, PlayerPrefs, static fields and the lines written to the console.
 * xUnit builds a new GameTests instance for every test, so the constructor runs before each one:
 * it resets the engine and points Console at a fresh StringWriter that Lines later searches.
 * Parallel runs are disabled at assembly level because Console.SetOut, PlayerPrefs, Time.timeScale
 * and the static fields these tests set are shared by the whole process. Counts from Lines cover
 * everything written since that test's constructor.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts a scene of the example host and drives it with its commands and frames.
public class GameTests
{
	/// <summary>
	/// Collects every line written to Console during one test; only Lines reads it.
	/// </summary>
	private readonly StringWriter output = new StringWriter ();

	/// <summary>
	/// Engine.Reset comes first so each test sees its own scene and prefs, then Console output is
	/// captured for Lines.
	/// </summary>
	public GameTests ()
	{
		Engine.Reset ();
		Console.SetOut (output);
	}

	/// <summary>
	/// Commands run in the given order; the forms used here are click, press and release with an
	/// object name, wait with seconds, and drag with four screen coordinates.
	/// </summary>
	private static void Run (params string[] commands)
	{
		foreach (string command in commands)
			Host.Command (command);
	}

	/// <summary>
	/// Can return null, which some tests assert on, so callers that chain on it need the object to
	/// exist.
	/// </summary>
	private static GameObject Find (string name)
	{
		return Host.Find (name);
	}

	/// <summary>
	/// If no object has that name, the call on a null result throws NullReferenceException instead
	/// of returning null.
	/// </summary>
	private static T Get<T> (string name) where T : Component
	{
		return Find (name).GetComponent<T> ();
	}

	/// <summary>
	/// The sprite name is how the tests tell a button's pressed, paused or muted look from its
	/// normal one.
	/// </summary>
	private static string Sprite (string name)
	{
		return Get<SpriteRenderer> (name).sprite.name;
	}

	/// <summary>
	/// TrimEnd removes a trailing carriage return, so Windows line endings still match; the match
	/// is exact, so "load level_6" is not counted for a line such as "load level_66".
	/// </summary>
	private int Lines (string line)
	{
		return output.ToString ().Split ('\n').Count (l => l.TrimEnd () == line);
	}

	[Fact]
	public void PlayShowsLoadingHidesSplashAndLoadsTheLevel ()
	{
		Host.Start ("Splash");
		GameObject loading = Find ("loadingDialog"), splash = Find ("splashDialog");
		Run ("click playButton");
		Assert.True (loading.activeSelf);
		Assert.False (splash.activeSelf);
		// One load line so far, written by the play click.
		Assert.Equal (1, Lines ("load level_6"));
		Assert.NotNull (Find ("gameManeger"));
	}

	[Fact]
	public void FirstStartResetsTotalScoreALaterStartKeepsIt ()
	{
		Host.Start ("Splash");
		Run ("wait 0.1");
		Assert.Equal (0, PlayerPrefs.GetInt ("total_score"));
		// FirstRun is expected to be 1 after the first start; on the second start total_score is
		// not reset.
		Assert.Equal (1, PlayerPrefs.GetInt ("FirstRun"));
		PlayerPrefs.SetInt ("total_score", 40);
		Host.Start ("Splash");
		Run ("wait 0.1");
		Assert.Equal (40, PlayerPrefs.GetInt ("total_score"));
	}

	[Fact]
	public void MoreGamesAndRateUsOpenTheStore ()
	{
		Host.Start ("Splash");
		Run ("click moreButton", "click rateUsButton");
		Assert.Equal (1, Lines ("open " + AdNetworkID_Android.MORE_APPS_URL));
		Assert.Equal (1, Lines ("open " + AdNetworkID_Android.Rate_US_URL));
	}

	[Fact]
	public void LevelMenuOpensClosesAndHunts ()
	{
		Host.Start ("LevelSelection");
		Assert.Equal (1, Lines ("ad Chartboost interstitial cached"));
		Run ("click levelOne");
		// On a fresh state, the first levelOne click is expected to store 100 as best_score.
		Assert.Equal (100, PlayerPrefs.GetInt ("best_score"));
		Assert.True (Find ("levelOneDialog").activeSelf);
		Run ("click closeBtn1");
		Assert.False (Find ("levelOneDialog").activeSelf);
		Run ("click backBtn");
		Assert.Equal (1, Lines ("load Splash"));
		// Scores are set after the restart and checked after the hunt click, so they show that
		// going to the level neither writes nor resets them.
		Host.Start ("LevelSelection");
		PlayerPrefs.SetInt ("best_score", 5);
		PlayerPrefs.SetInt ("total_score", 7);
		GameObject popup = Find ("levelOneDialog"), loading = Find ("loadingDialog");
		Run ("click levelOne", "click goHuntBtn1");
		Assert.False (popup.activeSelf);
		Assert.True (loading.activeSelf);
		Assert.Equal (1, Lines ("load Level_1"));
		Assert.Equal (5, PlayerPrefs.GetInt ("best_score"));
		Assert.Equal (7, PlayerPrefs.GetInt ("total_score"));
		// Loading the level is expected to clear the scene list.
		Assert.Empty (Engine.scene);
	}

	[Fact]
	public void ALevelShowsOpenOnlyWhenItsKeyIsOne ()
	{
		Host.Start ("LevelSelection");
		PlayerPrefs.SetInt ("LevelTwo", 1);
		// A value of 2 must still leave level three locked, because only exactly 1 opens a level.
		PlayerPrefs.SetInt ("LevelThree", 2);
		Run ("wait 0.1");
		Assert.True (Find ("levelTwo").activeSelf);
		Assert.False (Find ("lockedTwo").activeSelf);
		Assert.False (Find ("levelThree").activeSelf);
		Assert.True (Find ("lockedThree").activeSelf);
	}

	[Fact]
	public void ButtonPressShrinksAndReleaseClicks ()
	{
		Host.Start ("Splash");
		Run ("press moreButton", "wait 0.5");
		Assert.Equal ("moreButton_pressed", Sprite ("moreButton"));
		// The third argument is the number of decimal places compared; pressed is 0.1 below the
		// normal scale of 4/3.
		Assert.Equal (4f / 3 - 0.1f, Find ("moreButton").transform.localScale.x, 3);
		Run ("release moreButton", "wait 0.5");
		Assert.Equal ("moreButton", Sprite ("moreButton"));
		Assert.Equal (4f / 3, Find ("moreButton").transform.localScale.y, 3);
		Assert.Equal (1, Lines ("open " + AdNetworkID_Android.MORE_APPS_URL));
		Assert.Equal (1, Lines ("sound click"));
		DialogButton button = Get<DialogButton> ("moreButton");
		button.Selected ();
		Assert.Equal ("moreButton_pressed", Sprite ("moreButton"));
		button.Normal ();
		Assert.Equal ("moreButton", Sprite ("moreButton"));
	}

	[Fact]
	public void ButtonRules ()
	{
		// The screen size is set before Start so the scene lays out for it; at 1024x768 moreButton
		// is expected at x = -3.
		Screen.width = 1024;
		Screen.height = 768;
		Host.Start ("Splash");
		// A press on one button and a release on another must click neither.
		Run ("press moreButton", "release rateUsButton");
		Assert.Equal (0, Lines ("open " + AdNetworkID_Android.MORE_APPS_URL));
		Assert.Equal (0, Lines ("open " + AdNetworkID_Android.Rate_US_URL));
		Assert.Equal ("moreButton", Sprite ("moreButton"));
		Assert.Equal (-3, Find ("moreButton").transform.position.x, 3);
		// An inactive button ignores the press, keeps its normal sprite and does not click on
		// release.
		Get<DialogButton> ("moreButton").SetActive (false);
		Run ("press moreButton");
		Assert.Equal ("moreButton", Sprite ("moreButton"));
		Run ("release moreButton");
		Assert.Equal (0, Lines ("open " + AdNetworkID_Android.MORE_APPS_URL));
		// A disabled button neither swaps sprite nor shrinks, yet its release still opens the
		// store.
		Get<DialogButton> ("rateUsButton").SetDisable (true);
		Run ("press rateUsButton", "wait 0.5");
		Assert.Equal ("rateUsButton", Sprite ("rateUsButton"));
		Assert.Equal (1, Find ("rateUsButton").transform.localScale.x, 3);
		Run ("release rateUsButton");
		Assert.Equal (1, Lines ("open " + AdNetworkID_Android.Rate_US_URL));
		// On the editor platform, input comes from the mouse: held for one frame over the button,
		// then let go on the next, which counts as a second click.
		Application.platform = RuntimePlatform.WindowsEditor;
		Input.mousePosition = Get<Camera> ("hudCamera").WorldToScreenPoint (Find ("rateUsButton").transform.position);
		Input.mouseHeld = true;
		Engine.Frame ();
		Input.mouseHeld = false;
		Engine.Frame ();
		Assert.Equal (2, Lines ("open " + AdNetworkID_Android.Rate_US_URL));
	}

	[Fact]
	public void LevelCountsDownSpawnsVehiclesAndShowsTheScore ()
	{
		Host.Start ("level_6");
		Run ("wait 0.1");
		Assert.Equal ("1:59", Get<TextMesh> ("gameTimer").text);
		// Single throws unless exactly one clone vehicle exists; clones whose names start with
		// "prefeb" belong to GameLogic and are excluded.
		GameObject vehicle = Engine.scene.Single (o => o.name.EndsWith ("(Clone)") && !o.name.StartsWith ("prefeb"));
		Assert.Equal (130, vehicle.transform.position.z);
		// Setting the static score directly shows that the HUD text reads it.
		AS_Bullet.oldPoints = 30;
		Run ("wait 55");
		Assert.Equal ("30", Get<TextMesh> ("textofPoints").text);
		// After 55.1 seconds from 1:59 the timer may show either 1:04 or 1:05, so the pattern
		// accepts both.
		Assert.Matches ("^1:0[45]$", Get<TextMesh> ("gameTimer").text);
	}

	[Fact]
	public void VehiclesComeAtTheirGapsUpToNinety ()
	{
		Host.Start ("level_6");
		// The expected frame gap after a spawn depends on the type just spawned: for example, an
		// ambulance spawned on frame 10 means the next vehicle is expected on frame 61.
		int[] gap = { 51, 31, 131 };
		string[] names = { "ambulance(Clone)", "ford(Clone)", "truck(Clone)" };
		int last = -1, frame = 0, type = 0;
		while (frame < 3000) {
			int before = Engine.scene.Count (o => names.Contains (o.name));
			Engine.Frame ();
			frame++;
			// Taken before the count check and used only when the count grew, so the new vehicle
			// must be the last matching entry in Engine.scene.
			GameObject spawned = Engine.scene.LastOrDefault (o => names.Contains (o.name));
			if (Engine.scene.Count (o => names.Contains (o.name)) == before)
				continue;
			// The first spawn has no earlier frame to measure from, so it only records the frame
			// and type.
			if (last >= 0)
				Assert.Equal (gap[type], frame - last);
			last = frame;
			type = Array.IndexOf (names, spawned.name);
		}
		// With 89 already created, five more seconds must add exactly one vehicle, so creation
		// stops after the ninetieth.
		Get<GameManeger> ("gameManeger").totalVehicalCreted = 89;
		int count = Engine.scene.Count (o => names.Contains (o.name));
		Run ("wait 5");
		Assert.Equal (count + 1, Engine.scene.Count (o => names.Contains (o.name)));
	}

	[Fact]
	public void FireScoresAHitAndNothingForAMiss ()
	{
		Host.Start ("level_6");
		// The first shot at the start view hits and scores 10; the drag then turns the player so
		// the next shot misses and the score stays 10.
		Run ("click fireButton", "wait 0.1");
		Assert.Equal (10, AS_Bullet.oldPoints);
		Assert.Equal ("10", Get<TextMesh> ("textofPoints").text);
		Assert.NotNull (Get<AS_SoundOnHit> ("hitEffect(Clone)"));
		Run ("drag 100 300 700 300", "click fireButton", "wait 0.1");
		Assert.Equal (10, AS_Bullet.oldPoints);
	}

	[Fact]
	public void ZoomCyclesInFurtherInAndOut ()
	{
		Host.Start ("level_6");
		Camera gun = Get<Camera> ("gunCamera");
		Run ("click zoomButton");
		float first = gun.fieldOfView;
		Run ("click zoomButton");
		float second = gun.fieldOfView;
		Run ("click zoomButton");
		// The cycle is: narrower than 60, narrower again, back to 60, then the first zoom level
		// again.
		Assert.True (first < 60 && second < first);
		Assert.Equal (60, gun.fieldOfView);
		Run ("click zoomButton");
		Assert.Equal (first, gun.fieldOfView);
	}

	[Fact]
	public void DragTurnsAndMovesOnlyOutsideTheRightQuarter ()
	{
		Host.Start ("level_6");
		Transform player = Find ("player").transform;
		// A drag starting at x 960 must leave position and facing unchanged, while one starting at
		// x 300 both turns the player right and up and moves it forward of z 100.
		Run ("drag 960 300 1200 500");
		Assert.Equal (new Vector3 (0, 0, 100), player.position);
		Assert.Equal (1, player.forward.z, 4);
		Run ("drag 300 300 500 400");
		Assert.True (player.forward.x > 0.5f && player.forward.y > 0.1f);
		Assert.True (player.position.x > 0 && player.position.z > 100);
	}

	[Fact]
	public void PauseStopsTimeAndSwapsTheButtons ()
	{
		Host.Start ("level_6");
		Run ("click pauseButton");
		// Pausing stops time, shows the dialog, hides fire and zoom, and shows the play sprite; a
		// second click undoes all of it.
		Assert.Equal (0, Time.timeScale);
		Assert.True (Find ("pauseDialog").activeSelf);
		Assert.False (Find ("fireButton").activeSelf || Find ("zoomButton").activeSelf);
		Assert.Equal ("play_button", Sprite ("pauseButton"));
		Run ("click pauseButton");
		Assert.Equal (1, Time.timeScale);
		Assert.False (Find ("pauseDialog").activeSelf);
		Assert.True (Find ("fireButton").activeSelf && Find ("zoomButton").activeSelf);
		Assert.Equal ("pause_button", Sprite ("pauseButton"));
	}

	[Fact]
	public void ButtonsDialogFollowsLevelRunning ()
	{
		Host.Start ("level_6");
		Run ("wait 0.1");
		// The static flag is flipped directly, and the buttons dialog is expected to follow it
		// within a tenth of a second.
		FPSInputController.levelRunning = false;
		Run ("wait 0.1");
		Assert.False (Find ("buttonsDialog").activeSelf);
		FPSInputController.levelRunning = true;
		Run ("wait 0.1");
		Assert.True (Find ("buttonsDialog").activeSelf);
	}

	[Fact]
	public void PauseMenuResumesRestartsGoesHome ()
	{
		Host.Start ("level_6");
		Run ("click pauseButton", "click resumeButtom");
		Assert.Equal (1, Time.timeScale);
		Assert.False (Find ("pauseDialog").activeSelf);
		Assert.False (FPSInputController.pauseBool);
		Run ("click pauseButton", "click restartButton");
		// Two lines after a single restart click means one load line was already written before
		// it.
		Assert.Equal (2, Lines ("load level_6"));
		Run ("click pauseButton", "click homeButton");
		Assert.Equal (1, Lines ("load Splash"));
		// Going home from the pause menu must put the time scale back to 1.
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void SoundOffPausesEverySourceAndOnPlaysThem ()
	{
		Host.Start ("level_6");
		Run ("click pauseButton", "click soundButton");
		// The sources are gathered once while muted, and the same ones must all be playing again
		// after the second click.
		AudioSource[] sources = UnityEngine.Object.FindObjectsOfType<AudioSource> ();
		Assert.All (sources, s => Assert.Equal ("paused", s.state));
		Assert.True (Get<AudioSource> ("pauseScript").mute);
		Assert.Equal ("sound_off_button", Sprite ("soundButton"));
		Run ("click soundButton");
		Assert.All (sources, s => Assert.Equal ("playing", s.state));
		Assert.False (Get<AudioSource> ("pauseScript").mute);
		Assert.Equal ("sound_on_button", Sprite ("soundButton"));
	}

	[Fact]
	public void GameOverShowsThePointsAndSavesTheScores ()
	{
		Host.Start ("level_6");
		PlayerPrefs.SetInt ("best_score", 5);
		PlayerPrefs.SetInt ("total_score", 7);
		// Game over must not show at 121.4 seconds but must by 121.6.
		Run ("wait 1");
		AS_Bullet.oldPoints = 12;
		Run ("wait 120.4");
		Assert.False (Find ("gameOver").activeSelf);
		Run ("wait 0.2");
		Assert.True (Find ("gameOver").activeSelf);
		Assert.Equal (1, Lines ("ad AdMob interstitial shown"));
		Assert.Equal ("12", Get<TextMesh> ("gameOverYourScoreText").text);
		Assert.Equal ("12", Get<TextMesh> ("gameOverBestScoreText").text);
		// The total becomes 7 + 12 = 19, and best rises from 5 to 12 because the new score is
		// higher.
		Assert.Equal (19, PlayerPrefs.GetInt ("total_score"));
		// Time is stopped at game over, yet the retry click afterwards still works.
		Assert.Equal (0, Time.timeScale);
		Run ("wait 2", "click gORetryBtn");
		Assert.Equal (1, Lines ("sound dead"));
		Assert.Equal (2, Lines ("load level_6"));
	}

	[Fact]
	public void BestScoreOnlyRisesTotalAddsAndHomeLoadsSplash ()
	{
		Host.Start ("level_6");
		PlayerPrefs.SetInt ("best_score", 5);
		PlayerPrefs.SetInt ("total_score", 7);
		Run ("wait 1");
		AS_Bullet.oldPoints = 3;
		Run ("wait 121");
		// A score of 3 leaves best at 5, while the total still adds up to 7 + 3 = 10.
		Assert.Equal ("5", Get<TextMesh> ("gameOverBestScoreText").text);
		Assert.Equal (5, PlayerPrefs.GetInt ("best_score"));
		Assert.Equal (10, PlayerPrefs.GetInt ("total_score"));
		Run ("click gOHomeBtn");
		Assert.Equal (1, Lines ("load Splash"));
	}

	[Fact]
	public void HitSoundPlaysAClipAtTheTimeScaleNeverUnderHalf ()
	{
		Host.Start ("level_6");
		Run ("click fireButton", "wait 0.1");
		Assert.Equal (1, Lines ("sound hit1") + Lines ("sound hit2"));
		AudioSource hit = Get<AudioSource> ("hitEffect(Clone)");
		Time.timeScale = 0.8f;
		Engine.Frame ();
		// Pitch follows the time scale but never drops under 0.5, so 0.2 gives 0.5.
		Assert.Equal (0.8f, hit.pitch);
		Time.timeScale = 0.2f;
		Engine.Frame ();
		Assert.Equal (0.5f, hit.pitch);
	}

	[Fact]
	public void HitSoundWithoutClipsDoesNothing ()
	{
		// Built without a scene: an effect with no clips keeps pitch 1 even at a 0.2 time scale
		// and writes nothing.
		GameObject effect = new GameObject ("effect");
		effect.AddComponent<AS_SoundOnHit> ();
		Time.timeScale = 0.2f;
		Engine.Frame ();
		Assert.Equal (1, effect.GetComponent<AudioSource> ().pitch);
		Assert.DoesNotContain ("sound", output.ToString ());
	}

	[Fact]
	public void SharksSwimAndTheLevelSharkWaitsThenMovesToTheGoal ()
	{
		Host.Start ("level_6");
		Run ("wait 1");
		Transform shark = Find ("shark").transform;
		Assert.Equal ("Swim", Get<Animation> ("shark").playing);
		// At one second the level shark is still at its start; one second later it has moved 3
		// along x at the same depth.
		Assert.Equal (new Vector3 (0, -2, 20), shark.position);
		Run ("wait 1");
		Assert.Equal (3, shark.position.x, 3);
		Assert.Equal (-2, shark.position.y);
		Host.Start ("Splash");
		Run ("wait 0.1");
		Assert.Equal ("Swim", Get<Animation> ("shark").playing);
	}

	[Fact]
	public void SplashSharkWaitsThenFollowsThePathAndStartsOver ()
	{
		Host.Start ("Splash");
		SplashScript swim = Get<SplashScript> ("shark");
		for (int i = 0; i < 29; i++)
			Engine.Frame ();
		// Twenty-nine frames leave the path untouched; the thirtieth advances by 0.003 and places
		// the shark at that point of the path.
		Assert.Equal (0, swim.percentage);
		Engine.Frame ();
		Assert.Equal (0.003f, swim.percentage);
		Assert.Equal (iTween.PointOnPath (swim.dynamicPath1, 0.003f), swim.transform.position);
		// From 0.848 one more step must wrap the progress back to 0.
		swim.percentage = 0.848f;
		Engine.Frame ();
		Assert.Equal (0, swim.percentage);
	}

	[Fact]
	public void GameLogicCreatesEveryTenthFrameAndMovesAlongThePath ()
	{
		Host.Start ("level_6");
		GameLogic logic = Get<GameLogic> ("gameLogic");
		Run ("wait 0.15");
		// No spawn by 0.15 seconds, one by 0.17, a second by 0.67.
		Assert.Null (Find ("prefeb1(Clone)"));
		Run ("wait 0.02");
		Assert.NotNull (Find ("prefeb1(Clone)"));
		Run ("wait 0.5");
		Assert.NotNull (Find ("prefeb2(Clone)"));
		Transform spawned = Find ("prefeb1(Clone)").transform;
		// The first spawn sits at its stored fraction of the path and faces +x, while the logic
		// object itself is not rotated.
		Assert.Equal (iTween.PointOnPath (logic.selectedPath, logic.percentageList[0]), spawned.position);
		Assert.Equal (Quaternion.LookRotation (new Vector3 (1, 0, 0)), spawned.rotation);
		Assert.Equal (Quaternion.identity, logic.transform.rotation);
		// The earlier spawn is further along the path than the later one, and both have moved past
		// the start.
		Assert.True (logic.percentageList[0] > logic.percentageList[1] && logic.percentageList[1] > 0);
	}

	[Fact]
	public void StaticVariablesPublishTheSixPaths ()
	{
		Host.Start ("level_6");
		Run ("wait 0.1");
		StaticVariables paths = Get<StaticVariables> ("staticVariables");
		// Same checks reference identity: each static holds the very array from the component, not
		// a copy.
		Assert.Same (paths.ambulanceLeftPath, StaticVariables.ambulanceLeftPoints);
		Assert.Same (paths.fordLeftPath, StaticVariables.fordLeftPoints);
		Assert.Same (paths.truckLeftPath, StaticVariables.truckLeftPoints);
		Assert.Same (paths.ambulanceRightPath, StaticVariables.ambulanceRightPoints);
		Assert.Same (paths.fordRightPath, StaticVariables.fordRightPoints);
		Assert.Same (paths.truckRightPath, StaticVariables.truckRightPoints);
	}

	[Fact]
	public void ScreenScalingFollowsTheLayout ()
	{
		Screen.width = 1920;
		Screen.height = 1080;
		Host.Start ("level_6");
		Run ("wait 0.1");
		// At 1920x1080 the scope covers the whole screen, getX(480) is 960 and getY(320) is 540.
		Assert.Equal (new Rect (0, 0, 1920, 1080).ToString (), Get<GUITexture> ("scope").pixelInset.ToString ());
		Assert.Equal (960, Utils.getX (480));
		Assert.Equal (540, Utils.getY (320));
		Assert.Equal (3.556f, Utils.getVector3 (new Vector3 (3, 1, 2)).x, 3);
		Transform t = new GameObject ("t").transform;
		t.localScale = new Vector3 (3, 2, 1);
		t.localPosition = new Vector3 (3, 4, 5);
		Utils.makeMultiresObject (t);
		// makeMultiresObject changes only x, of both scale and position, to the same factor as
		// getVector3; y and z stay as they were.
		Assert.Equal ("(3.556, 2, 1) (3.556, 4, 5)", t.localScale + " " + t.localPosition);
		Input.keyDown = KeyCode.Escape;
		Assert.True (new Utils ().isBackKeyPressed ());
		// With default reachability there is no connection; carrier data counts as connected.
		Assert.False (Utils.isInternetConnected ());
		Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		Assert.True (Utils.isInternetConnected ());
	}
}
