/*
 * Runs the on-screen controls of a two-player carrom match. It shows and hides each player's
 * panels, switches the striker between a placement state and a live physics body, and loads other
 * scenes from its buttons. Game state is shared through static fields of StandardTouchScript:
 * these methods read playerTurn, isCoinBeingPlaced and the striker-contact flags, and write
 * isReadyToStrike, isStrikerAlignment and isCoinRotate. The expected order is a coin-set choice
 * first (yesRotateCoinSetsButton then doneButton, or noRotateCoinSetsButton), then
 * strikerAlignment followed by readyToStrike on each turn. The PlayerPrefs key "UIType" picks the
 * swipe layout or the button layout.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class GameUIScript : MonoBehaviour {

	/// <summary>
	/// Static, so it survives scene loads: Start clears it on every load and yesButton sets it just
	/// before leaving for the modes scene.
	/// </summary>
	public static bool isGameEnded = false;
	public GameObject coinCollectionGO;
	public GameObject childStrikerGO;
	public GameObject playerCannotStrikeScreen_player1;
	public GameObject playerCannotStrikeScreen_player2;
	public GameObject StrikerGO;
	public GameObject lr3;
	public GameObject confirmationScreenGO;
	public GameObject firstPlayerCamera;
	public GameObject secondPlayerCamera;
	public GameObject coinSetsScreen;
	public BoxCollider coinCollectionCollider;
	public GameObject doneButtonGO;
	public GameObject readyToStrikeButtonGO;
	public GameObject redArrow;
	public GameObject strikerPlacementMessagePlayer1GO;
	public GameObject strikerPlacementMessagePlayer2GO;
	public GameObject strikerAlignmentText_player1;
	public GameObject strikebtn1;
	public GameObject shoot1;
	public GameObject slider1;
	public GameObject LR;
	public GameObject PB1;
	public GameObject PB2;
	public GameObject pb1image;
	public GameObject pb2image;
	public GameObject sl1;
	public GameObject sl1a_;
	public GameObject readyToStrikeText_player1;
	public GameObject strikerAlignmentText_player2;
	public GameObject strikebtn2;
	public GameObject shoot2;
	public GameObject slider2;
	public GameObject sl2;
	public GameObject sl2a_;
	public GameObject readyToStrikeText_player2;

	// Use this for initialization
	void Start () {
		// StandardTouchScript fields are static and keep their values across scene loads, so this
		// flag is cleared here each time the board scene starts.
		StandardTouchScript.reported = false;
		// LR is shown for any UIType other than "swipe"; in the swipe case the second test always
		// passes, so LR is hidden.
		if ( PlayerPrefs.GetString ( "UIType" ) != "swipe" ) {
			LR.SetActive (true);
		} else if ( PlayerPrefs.GetString ( "UIType" ) != "Buttonstyle" ) {
			LR.SetActive ( false );
		}
		// Each player's message panels are turned to face that player's side of the board. With
		// playerDirection 1, player 1's panels stay upright and player 2's are rotated 180 degrees
		// about z; any other value, such as the -1 left by nextBoardButton, swaps them.
		if(StandardTouchScript.playerDirection == 1) {
			strikerPlacementMessagePlayer1GO.transform.rotation = Quaternion.identity;
			playerCannotStrikeScreen_player1.transform.rotation = Quaternion.identity;
			strikerPlacementMessagePlayer2GO.transform.rotation = Quaternion.Euler(0f, 0f, 180f);
			playerCannotStrikeScreen_player2.transform.rotation = Quaternion.Euler(0f, 0f, 180f);
		} else {
			strikerPlacementMessagePlayer1GO.transform.rotation = Quaternion.Euler(0f, 0f, 180f);
			playerCannotStrikeScreen_player1.transform.rotation = Quaternion.Euler(0f, 0f, 180f);
			strikerPlacementMessagePlayer2GO.transform.rotation = Quaternion.identity;
			playerCannotStrikeScreen_player2.transform.rotation = Quaternion.identity;
		}
		// All prompts start hidden; strikerAlignment and readyToStrike show them later for
		// whichever player has the turn.
		isGameEnded = false;
		playerCannotStrikeScreen_player1.SetActive (false);
		playerCannotStrikeScreen_player2.SetActive (false);
		strikerPlacementMessagePlayer1GO.SetActive (false);
		strikerPlacementMessagePlayer2GO.SetActive (false);

		readyToStrikeText_player1.SetActive (false);
		strikebtn1.SetActive (false);
		shoot1.SetActive (false);
		// lr3 is the inverse of LR: visible only in the swipe layout.
		if ( PlayerPrefs.GetString ( "UIType" ) == "swipe") {
			lr3.SetActive (true);
		} else {
			lr3.SetActive (false);
		}
		PB1.SetActive (false );
		PB2.SetActive (false);

		readyToStrikeText_player2.SetActive (false);
		strikebtn2.SetActive (false);
		shoot2.SetActive (false);

		redArrow.SetActive (false);
		doneButtonGO.SetActive (false);
		readyToStrikeButtonGO.SetActive (false);
	}

	// Update is called once per frame
	void Update () {
	}

	public void reset ()
	{
		// Loads the scene at build index 0, so what opens depends on the build settings order.
		SoundManager.buttonAudioSource.Play ();
		Application.LoadLevel (0);
	}

	public void exitButton()
	{
		SoundManager.buttonAudioSource.Play ();
		// Limits both cameras' touch layers to layer 6 while the confirmation dialog is open;
		// noButton and the scene-changing buttons restore layer 0.
		firstPlayerCamera.GetComponent<TouchScript.Layers.CameraLayer>().LayerMask = 1 << 6;
		secondPlayerCamera.GetComponent<TouchScript.Layers.CameraLayer>().LayerMask = 1 << 6;
		confirmationScreenGO.SetActive (true);
	}

	/// <summary>
	/// Started by readyToStrike when the striker overlaps side coins. After 1.5 seconds it hides
	/// both placement messages and shows the ready text for the player whose turn it is when the
	/// wait ends.
	/// </summary>
	IEnumerator StrikerMessageRoutine () {
		yield return new WaitForSeconds (1.5f);

		if ( StandardTouchScript.playerTurn == 0 ) {
			strikerPlacementMessagePlayer1GO.SetActive (false);
			strikerPlacementMessagePlayer2GO.SetActive ( false );
			readyToStrikeText_player1.SetActive ( true);
		} else {
			strikerPlacementMessagePlayer1GO.SetActive (false);
			strikerPlacementMessagePlayer2GO.SetActive(false);
			readyToStrikeText_player2.SetActive(true);
		}
	}

	/// <summary>
	/// Hides both players' cannot-strike screens 1.5 seconds after readyToStrike shows one of them.
	/// </summary>
	IEnumerator PlayerCannotStrikeRoutine () {
		yield return new WaitForSeconds (1.5f);

		if ( StandardTouchScript.playerTurn == 0 ) {
			playerCannotStrikeScreen_player1.SetActive (false);
			playerCannotStrikeScreen_player2.SetActive(false);
		} else {
			playerCannotStrikeScreen_player1.SetActive (false);
			playerCannotStrikeScreen_player2.SetActive(false);
		}
	}

	/// <summary>
	/// Puts the striker back into placement mode for the current player. The flags written here are
	/// cleared or reversed by readyToStrike when the strike is released.
	/// </summary>
	public void strikerAlignment() {
		if ( PlayerPrefs.GetString ( "UIType" ) == "swipe") {
			lr3.SetActive (true );
		} else {
			lr3.SetActive (false );
		}
		// A kinematic body is not moved by physics, so the striker stays where the player places
		// it until readyToStrike makes it non-kinematic again.
		StrikerGO.GetComponent<Rigidbody>().isKinematic = true;
		StandardTouchScript.isNewTurnStarted = true;
		StandardTouchScript.isStrikerAlignment = true;
		StandardTouchScript.isReadyToStrike = false;
		if (StandardTouchScript.playerTurn == 0) {
			strikebtn1.SetActive (true);
			shoot1.SetActive (false);
			PB1.SetActive (false);
			PB2.SetActive (false);
			readyToStrikeText_player1.SetActive (false);
			readyToStrikeText_player2.SetActive (false);
		} else {
			strikebtn2.SetActive (true);
			shoot2.SetActive (false);
			PB1.SetActive (false);
			PB2.SetActive (false);
			readyToStrikeText_player1.SetActive (false);
			readyToStrikeText_player2.SetActive (false);
		}
	}
	/// <summary>
	/// Tries to move the current player from placement to striking. It does nothing beyond the
	/// click sound while StandardTouchScript.isCoinBeingPlaced is true.
	/// </summary>
	public void readyToStrike() {
		SoundManager.buttonAudioSource.Play ();
		if (!StandardTouchScript.isCoinBeingPlaced ) {
			if (StandardTouchScript.playerTurn == 0) {
				// Button layout: only the current player's shoot button, power bar and sliders are
				// shown. The active power-bar animator runs at 0.2 and the other is frozen at 0.
				// The swipe branch hides all of these controls and freezes both animators.
				if ( PlayerPrefs.GetString ( "UIType" ) != "swipe" ) {
					LR.SetActive ( true );
					shoot1.SetActive (true);
					PB1.SetActive (true);
					PB2.SetActive (false);
					slider1.SetActive(true);
					sl1a_.SetActive(true);
					sl1.SetActive ( true);
					sl2a_.SetActive(false);
					sl2.SetActive ( false);
					slider2.SetActive ( false);

					pb1image.GetComponent<Animator> ().speed = 0.2f;
					pb2image.GetComponent<Animator> ().speed = 0f;
				} else if ( PlayerPrefs.GetString ( "UIType" ) != "Buttonstyle" ) {
					LR.SetActive ( false );
					shoot1.SetActive (false);
					PB1.SetActive (false);
					PB2.SetActive (false);
					slider1.SetActive(false);
					sl1a_.SetActive(false);
					sl1.SetActive ( false);
					sl2a_.SetActive(false);
					sl2.SetActive ( false);
					slider2.SetActive ( false);
					pb1image.GetComponent<Animator> ().speed = 0f;;
					pb2image.GetComponent<Animator> ().speed = 0f;;
				}
				strikebtn1.SetActive (false);
				readyToStrikeText_player1.SetActive (true);
			} else {
				if ( PlayerPrefs.GetString ( "UIType" ) != "swipe" ) {
					LR.SetActive ( true );
					shoot2.SetActive (true);
					PB1.SetActive (false);
					PB2.SetActive (true);
					slider2.SetActive(true);
					slider1.SetActive ( false );
					sl1a_.SetActive(false);
					sl1.SetActive ( false );
					sl2a_.SetActive(true);
					sl2.SetActive ( true );
					pb1image.GetComponent<Animator> ().speed = 0f;
					pb2image.GetComponent<Animator> ().speed = 0.2f;
				} else if ( PlayerPrefs.GetString ( "UIType" ) != "Buttonstyle" ) {
					LR.SetActive ( false );
					shoot2.SetActive (false);
					PB1.SetActive (false);
					PB2.SetActive (false);
					slider2.SetActive(false);
					slider1.SetActive ( false );
					sl1a_.SetActive(false);
					sl1.SetActive ( false );
					sl2a_.SetActive(false);
					sl2.SetActive ( false );
					pb1image.GetComponent<Animator> ().speed = 0f;
					pb2image.GetComponent<Animator> ().speed = 0f;
				}
				strikebtn2.SetActive (false);
				readyToStrikeText_player2.SetActive (true);
			}
			// Placement checks run in order, and the first match wins. Overlapping side coins
			// gives a placement message, overlapping the player's coins between the lines gives a
			// cannot-strike screen, and in both cases the striker stays kinematic. Only when
			// neither flag is set does the striker become live.
			if (StandardTouchScript.isStrikerTouchingSideCoins) {
				if (StandardTouchScript.playerTurn == 0) {
					strikerPlacementMessagePlayer1GO.SetActive (true);
					// The coroutine is started by name, so renaming StrikerMessageRoutine without
					// changing this string would stop the message from being replaced after the
					// delay.
					StartCoroutine ("StrikerMessageRoutine");
					childStrikerGO.SetActive (false);
				} else {
					strikerPlacementMessagePlayer2GO.SetActive (true);
					StartCoroutine ("StrikerMessageRoutine");
					childStrikerGO.SetActive (false);
				}
			} else if (StandardTouchScript.isStrikerTouchingPlayerCoinsBetweenLines) {
				if ( StandardTouchScript.playerTurn == 0) {
					playerCannotStrikeScreen_player1.SetActive (true);
					StartCoroutine ("PlayerCannotStrikeRoutine");
					childStrikerGO.SetActive (false);
				} else {
					playerCannotStrikeScreen_player2.SetActive (true);
					StartCoroutine ("PlayerCannotStrikeRoutine");
					childStrikerGO.SetActive (false);
				}
			} else {
				// Turns the striker into a solid, gravity-driven body and marks the turn ready to
				// strike, which reverses the state that strikerAlignment set.
				StrikerGO.GetComponent<Rigidbody> ().isKinematic = false;
				StrikerGO.GetComponent<MeshCollider> ().isTrigger = false;
				StrikerGO.GetComponent<Rigidbody> ().useGravity = true;
				StandardTouchScript.isReadyToStrike = true;
				StandardTouchScript.isStrikerAlignment = false;
				StandardTouchScript.isNewTurnStarted = true;
				childStrikerGO.SetActive ( true );
			}
		} else {
		}
	}

	public void playAgainButton()
	{
		SoundManager.buttonAudioSource.Play ();
		// Time.timeScale is global and persists across scene loads, so it is set back to normal
		// speed before leaving.
		Time.timeScale = 1.0f;
		// Restores layer 0 as the touch layer on both cameras, undoing the layer-6 restriction set
		// by exitButton.
		firstPlayerCamera.GetComponent<TouchScript.Layers.CameraLayer>().LayerMask = 1 << 0;
		secondPlayerCamera.GetComponent<TouchScript.Layers.CameraLayer>().LayerMask = 1 << 0;
		Application.LoadLevel (Application.loadedLevel);
	}

	public void gameplayModeButton()
	{
		SoundManager.buttonAudioSource.Play ();
		Time.timeScale = 1.0f;
		firstPlayerCamera.GetComponent<TouchScript.Layers.CameraLayer>().LayerMask = 1 << 0;
		secondPlayerCamera.GetComponent<TouchScript.Layers.CameraLayer>().LayerMask = 1 << 0;
		Application.LoadLevel ( "Gameplay Modes"  );
	}

	public void dorotateleft()
	{
		// Turns the striker 1 degree about the world up axis through its own centre on each call;
		// dorotateright uses -1 degree for the opposite direction.
		StrikerGO.transform.RotateAround ( StrikerGO.transform.position, Vector3.up, 1f );
	}

	public void dorotateright()
	{
		StrikerGO.transform.RotateAround ( StrikerGO.transform.position, Vector3.up, -1f );
	}

	public void yesButton()
	{
		// Confirms the exit: it marks the game ended, resets currentLevel to 0 and goes to the
		// modes scene.
		isGameEnded = true;
		SoundManager.buttonAudioSource.Play ();
		Time.timeScale = 1.0f;
		StandardTouchScript.currentLevel = 0;
		firstPlayerCamera.GetComponent<TouchScript.Layers.CameraLayer>().LayerMask = 1 << 0;
		secondPlayerCamera.GetComponent<TouchScript.Layers.CameraLayer>().LayerMask = 1 << 0;
		Application.LoadLevel ( "Gameplay Modes" );
	}

	public void noButton()
	{
		SoundManager.buttonAudioSource.Play ();
		// The ready button is shown again because play continues after the exit is cancelled;
		// during the coin set, before play has started, it stays hidden.
		readyToStrikeButtonGO.SetActive ( StandardTouchScript.isCarromGameStarted );
		Time.timeScale = 1.0f;
		confirmationScreenGO.SetActive (false );
		firstPlayerCamera.GetComponent<TouchScript.Layers.CameraLayer>().LayerMask = 1 << 0;
		secondPlayerCamera.GetComponent<TouchScript.Layers.CameraLayer>().LayerMask = 1 << 0;
	}

	public void yesRotateCoinSetsButton() {
		SoundManager.buttonAudioSource.Play ();
		// Coin rotation mode: the red arrow and the done button stay up until doneButton ends
		// rotation and starts play.
		StandardTouchScript.isCoinRotate = true;
		redArrow.SetActive ( true );
		doneButtonGO.SetActive ( true );
		coinSetsScreen.SetActive ( false );
		firstPlayerCamera.GetComponent<TouchScript.Layers.CameraLayer>().LayerMask = 1 << 0;
		secondPlayerCamera.GetComponent<TouchScript.Layers.CameraLayer>().LayerMask = 1 << 0;

	}

	public void noRotateCoinSetsButton() {
		SoundManager.buttonAudioSource.Play ();
		StandardTouchScript.isCoinRotate = false;
		// Skipping rotation does the same setup as doneButton. It starts the game, disables the
		// coin collection collider so the coin set can no longer be grabbed, and gives the first
		// turn to playerTurn 1.
		StandardTouchScript.isCarromGameStarted = true;
		redArrow.SetActive ( false );
		coinCollectionCollider.enabled = false;
		coinSetsScreen.SetActive ( false );
		StandardTouchScript.playerTurn = 1;
		readyToStrikeButtonGO.SetActive ( true );						
		firstPlayerCamera.GetComponent<TouchScript.Layers.CameraLayer>().LayerMask = 1 << 0;
		secondPlayerCamera.GetComponent<TouchScript.Layers.CameraLayer>().LayerMask = 1 << 0;
	}

	public void doneButton()
	{
		SoundManager.buttonAudioSource.Play ();
		StandardTouchScript.isCoinRotate = false;
		StandardTouchScript.isCarromGameStarted = true;
		redArrow.SetActive ( false );
		coinCollectionCollider.enabled = false;
		doneButtonGO.SetActive ( false );
		StandardTouchScript.playerTurn = 1;
		readyToStrikeButtonGO.SetActive ( true );		
		firstPlayerCamera.GetComponent<TouchScript.Layers.CameraLayer>().LayerMask = 1 << 0;
		secondPlayerCamera.GetComponent<TouchScript.Layers.CameraLayer>().LayerMask = 1 << 0;
	}

	public void nextBoardButton() {
		SoundManager.buttonAudioSource.Play ();
		// Multiplying by -1 flips the board orientation for the next board: 1 becomes -1 and -1
		// becomes 1, so Start rotates each player's panels the other way after the reload.
		StandardTouchScript.playerDirection *= -1;
		StandardTouchScript.strikeButtonDirection *= -1;
		Application.LoadLevel ( "Match Gameplay" );
	}

	public void gameplayModeButton_ThreeBoardGameplay() {
		SoundManager.buttonAudioSource.Play ();
		StandardTouchScript.currentLevel = 0;
		firstPlayerCamera.GetComponent<TouchScript.Layers.CameraLayer>().LayerMask = 1 << 0;
		secondPlayerCamera.GetComponent<TouchScript.Layers.CameraLayer>().LayerMask = 1 << 0;
		Application.LoadLevel ( "Turn_Choose" );
	}

	/////////////////// 3 Gameplay Mode
	public void nextMatch() {
		SoundManager.buttonAudioSource.Play ();
		StandardTouchScript.playerDirection *= -1;
		StandardTouchScript.strikeButtonDirection *= -1;

		// Each player's stored strike side is swapped between "left" and "right" for the next
		// match; any other value is left unchanged because no case matches it.
		switch (StrikeSelectionPanelScript.player1_StrikeDirection) {
		case "left":
			StrikeSelectionPanelScript.player1_StrikeDirection = "right";
			break;
		case "right":
			StrikeSelectionPanelScript.player1_StrikeDirection = "left";
			break;

		}
		switch (StrikeSelectionPanelScript.player2_StrikeDirection) {
		case "left":
			StrikeSelectionPanelScript.player2_StrikeDirection = "right";
			break;
		case "right":
			StrikeSelectionPanelScript.player2_StrikeDirection = "left";
			break;

		}
		Application.LoadLevel ( "Match Gameplay" );
	}

	public void playAgainMatchGameplayButton()
	{
		SoundManager.buttonAudioSource.Play ();
		// Reloads the match scene without flipping directions, unlike nextMatch and
		// nextBoardButton.
		Application.LoadLevel ( "Match Gameplay" );
	}

	public void gameplayModesMatchGameplay() {
		SoundManager.buttonAudioSource.Play ();
		Application.LoadLevel ( "Turn_Choose" );
	}
}
