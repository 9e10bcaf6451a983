/*
 * Runs one carrom board for two players on one device. It aims and fires the striker from touch
 * gestures and UI sliders, and reacts to the striker touching holes, coins and borders. After each
 * shot it applies penalties, settles who holds the queen, picks the next turn and checks for a
 * board win. A shot starts in shoot or OnReleased, which make the striker dynamic, add "null" to
 * coinsPockettedList and clear isNewTurnStarted. Update then waits until the striker and every
 * coin in coinsCollection are at rest, reads the list, returns coins through FoulRoutine or the
 * due counters, and sets up the next turn. Most state is public static so other scripts can read
 * and change it between frames, and Start must run first because it records the reference
 * positions, rotations and rb that later steps use.
 */
using UnityEngine;
using System.Collections;
using TouchScript.Gestures;
using System.Collections.Generic;
using TouchScript.Hit;
using TouchScript.Layers;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Holds the whole per-board state, so one instance drives one board; the static fields are shared
/// by every instance and are reset only in Start.
/// </summary>
public class StandardTouchScript : MonoBehaviour
{
	public GameObject slider1;
	public GameObject slider2;
	public GameObject s1;
	public GameObject s2;
	public GameObject LineRenderer;

	/// <summary>
	/// Set once the board-win block has run, so the win screen, margin and score report are
	/// produced only once and no later turn can flag another win.
	/// </summary>
	private bool isGameOver;

	/// <summary>
	/// Filled by Update from the "white" and "black" entries of coinsPockettedList once everything
	/// is at rest, read by FoulRoutine, and set back to 0 at the end of the same check.
	/// </summary>
	private int whiteCoinsInTurn;
	private int blackCoinsInTurn;

	public static bool whiteQueen;
	public static bool blackQueen;

	private bool isGameEnded;
	/// <summary>
	/// Guards the PlayerPrefs counter and leaderboard report in Update; in this file it is only set
	/// to true, never cleared.
	/// </summary>
	public static bool reported;
	/// <summary>
	/// Sign applied to the ±410 x offsets of the ready-to-strike buttons in Start: with 1 a "left"
	/// choice for player 1 lands at x = 410, with -1 the same choice lands at x = -410.
	/// </summary>
	public static int strikeButtonDirection = 1;
	public static bool isQueenBeingPlaced;
	string singleBoardWinner;

    /// <summary>
    /// Per-shot log of what happened: "null" marks a shot being fired and "foul" a striker in a
    /// hole, while Update also looks for "white", "black" and "red"; the list is cleared after each
    /// resting check.
    /// </summary>
    public static List<string> coinsPockettedList = new List<string>();

    /// <summary>
    /// Set to null in Start, to "Ended" when GameUIScript reports the game ended, and to "Finish"
    /// when a board is won.
    /// </summary>
    public static string gameStatusFlag;

    public RectTransform doneGO;

    public GameObject childStrikerGO;

    public void quitButton()
    {
        Application.Quit();
    }

    /// <summary>
    /// Multiplies all three components of every touch position before the force is worked out; -1
    /// flips the drag vector but leaves its length, and so the force, unchanged.
    /// </summary>
    public static int direction = 1;
    public GameObject director;
    /// <summary>
    /// Chooses which camera, due labels and strike-button layout belong to player 1; Start sets it
    /// to 1, which puts player 1 at the negative-z end of the board.
    /// </summary>
    public static int playerDirection;

    public static string[] coinName = new string[2];

    IEnumerator WhiteCoinMessage()
	{
        yield return new WaitForSeconds(1.5f);
	}

	IEnumerator BlackCoinMessage()
	{
        yield return new WaitForSeconds(1.5f);
	}

	IEnumerator QueenCoinMessage()
	{
        yield return new WaitForSeconds(1.5f);
	}

	public GameObject whiteRef, blackRef;
    /// <summary>
    /// Captured once in Start from whiteRef, blackRef and queenGO; the local positions and
    /// rotations where returned coins are put back for placement.
    /// </summary>
    public static Vector3 whitePosRef, blackPosRef, queenPosRef;
    public static Quaternion coinRotationValue, blackRefCoinRotation;
    public static Vector3 carromCentre;

	public static string queenBelong;

	public static GameObject whiteCoinRef;

	/// <summary>
	/// Both counters are reset to 0 in Start; this file changes them nowhere else.
	/// </summary>
	public static int coinsInHoleCount;
	public static int pockettedCount;

	public AudioClip foulAudioClip;
	public AudioClip strikerBorderAudioClip;
	public AudioClip strikerCoinAudioClip;
	public AudioSource strikerAudioSource;

	/// <summary>
	/// Reset to 0 in Start and not changed anywhere else in this file.
	/// </summary>
	public static int dueCountIndex;
	public static int player1Points;
	public static int player2Points;

	private Color strikerColor;

	/// <summary>
	/// Placement state shared with the coin drag scripts: isCoinBeingPlaced blocks shooting,
	/// coinPlacementName collects the names of coins handed back, and numberOfCoinsToBePlaced
	/// counts them.
	/// </summary>
	public static bool isCoinBeingPlaced;
	public static bool isCoinPlacementPossible;
	public static bool isCoinTouching_OtherCoins_BoardCircle;
	public static string coinPlacementName;
	public static int numberOfCoinsToBePlaced;

	/// <summary>
	/// Coins a player still owes because a return was due while their stack of pocketed coins was
	/// empty; Update pays them back once coins are available and adds them to the winning margin.
	/// </summary>
	public static int whiteDueCount;
	public static int blackDueCount;

	public Text player1DueCountLabel;
	public Text player1DueCountLabelAsCameraII;
	public Text player2DueCountLabel;
	public Text player2DueCountLabelAsCameraI;

	public static Vector3 carromCentrePosition;

	private Quaternion strikerInitialRotation;

	public GameObject readyToStrikeText_player1;
	public GameObject readyToStrikeText_player2;

	public static int currentLevel;

	/// <summary>
	/// Runs when the striker was pocketed: it returns the current player's most recently pocketed
	/// coins to the board for placement, then hides the foul screens after 0.5 s. The body up to
	/// its first yield runs inside StartCoroutine, so it reads whiteCoinsInTurn and
	/// blackCoinsInTurn before Update sets them back to 0 in the same frame.
	/// </summary>
	IEnumerator FoulRoutine()
	{
		
		switch(currentPlayerName)
		{
		case "player1":
			// Runs whiteCoinsInTurn + 1 times; with one white coin pocketed in the fouled shot,
			// two coins come back, or each missing one adds to whiteDueCount.
			for(int noOfCoins = 0; noOfCoins <= whiteCoinsInTurn; noOfCoins ++)
			{
                //white coins list count was greater than 0
                //pick the last value in the list and replace
                
                if(whiteCoinsStack.Count > 0)
				{
                    SoundManager.foulAudioSource.Play();
					
					isCoinBeingPlaced = true;
					// Appends to the name started as "none" in Start, so two returned coins give
					// "none" followed by both coin names.
					coinPlacementName += whiteCoinsStack[whiteCoinsStack.Count -1].name;

                    whiteCoinsStack[whiteCoinsStack.Count - 1].GetComponent<CoinDragScript>().enabled = true;
                    whiteCoinsStack[whiteCoinsStack.Count -1].transform.GetChild(0).gameObject.SetActive(true) ;
                    whiteCoinsStack[whiteCoinsStack.Count -1].transform.GetChild(1).gameObject.SetActive(true) ;
                    // Clearing constraints together with making the body kinematic lets the coin
                    // be moved by hand instead of by physics while it is placed.
                    whiteCoinsStack[whiteCoinsStack.Count -1].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                    whiteCoinsStack[whiteCoinsStack.Count -1].GetComponent<Rigidbody>().isKinematic = true;
                    // White coins go back at whitePosRef with the white reference rotation; black
                    // coins in the other branch go to queenPosRef.
                    whiteCoinsStack[whiteCoinsStack.Count -1].transform.localPosition = whitePosRef;
                    whiteCoinsStack[whiteCoinsStack.Count -1].transform.localRotation = coinRotationValue;
					whiteCoinsStack.RemoveAt(whiteCoinsStack.Count - 1);
					// Kept in step with the stack: each coin taken back lowers the index by 0.5
					// and takes one point off player 1's pocketed score.
					whiteHeightIndex -= 0.5f;
					player1PockettedScore -- ;
					numberOfCoinsToBePlaced ++;
				}
				else
				{
					// When player 1 has no pocketed coin to give back, the penalty is recorded as
					// due and paid later by Update.
					whiteDueCount ++;
				}
			}

			break;

		case "player2":
			for(int noOfCoins = 0; noOfCoins <= blackCoinsInTurn; noOfCoins ++)
			{
                if(blackCoinsStack.Count > 0)
				{
                    SoundManager.foulAudioSource.Play();
					
					isCoinBeingPlaced = true;
					coinPlacementName += blackCoinsStack[blackCoinsStack.Count -1].name;
                    blackCoinsStack[blackCoinsStack.Count - 1].GetComponent<CoinDragScript>().enabled = true;
                    blackCoinsStack[blackCoinsStack.Count -1].transform.GetChild(0).gameObject.SetActive(true) ;
                    blackCoinsStack[blackCoinsStack.Count -1].transform.GetChild(1).gameObject.SetActive(true) ;
                    blackCoinsStack[blackCoinsStack.Count -1].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                    blackCoinsStack[blackCoinsStack.Count -1].GetComponent<Rigidbody>().isKinematic = true;
                    // Black coins returned on a foul go to the queen's reference position, using
                    // the rotation read from blackRef.
                    blackCoinsStack[blackCoinsStack.Count -1].transform.localPosition = queenPosRef;
                    blackCoinsStack[blackCoinsStack.Count -1].transform.localRotation = blackRefCoinRotation;

					blackCoinsStack.RemoveAt(blackCoinsStack.Count - 1);
					blackHeightIndex -= 0.5f;
					player2PockettedScore -- ;
					numberOfCoinsToBePlaced ++;
				}
				else
				{
					blackDueCount ++;
				}
			}
			break;
		}
		// The foul screens stay up for half a second; isStrikerFoul is cleared only afterwards, so
		// a second striker pocketing in that window does not raise another foul.
		yield return new WaitForSeconds (0.5f);
		playerFoulScreen2.SetActive (false);
		playerFoulScreen.SetActive (false);

		isStrikerFoul = false;
	}

	/// <summary>
	/// Sets the shared pausedone flag and shows the pause screen; docontinue undoes both.
	/// </summary>
	public void dopause()
	{
		pausedone = true;
		pausescreen.SetActive (true);

	}

	public void docontinue()
	{
		pausedone = false;
		pausescreen.SetActive (false);

	}
	/// <summary>
	/// Trigger events fire while the striker's collider is a trigger, which Start, OnPressed and
	/// the turn setup in Update all enforce while the striker is being positioned.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "hole")
		{
			// isStrikerFoul makes this a one-time event per shot: only the first hole contact
			// plays the sound, freezes the striker and logs "foul".
			if(!isStrikerFoul)
			{
                SoundManager.coinPockettedAudioSource.Play();
				isStrikerFoul = true;
				player1.GetComponent<Rigidbody>().isKinematic = true;

				// playerTurn 0 shows playerFoulScreen and hides playerFoulScreen2; any other value
				// does the reverse.
				if (playerTurn == 0)
				{
					playerFoulScreen2.SetActive(false);
					playerFoulScreen.SetActive (true);
				}
				else
				{
					playerFoulScreen2.SetActive(true);
					playerFoulScreen.SetActive (false);
				}
				// Update sees this entry after the shot, blocks queen confirmation and starts
				// FoulRoutine.
				coinsPockettedList.Add("foul");
			}
		}

		if (col.gameObject.tag == "sidecoins")
		{
			// The flag is false when a side coin's centre is closer than 0.24 units to the
			// striker's centre and true when it is at least that far away.
			if(Vector3.Distance(col.gameObject.transform.position, transform.position) < 0.24f)
			{
				isStrikerTouchingSideCoins = false;
			}
			else
			{
				isStrikerTouchingSideCoins = true;
			}
			
		}
		// Only while the striker is being aligned: a coin under it hides the striker by zeroing
		// its alpha and freezes the coin so dragging the striker cannot push it.
		if(col.gameObject.tag == "coins" && isStrikerAlignment)
		{
			// Keeps the striker's own RGB from strikerColor and changes only alpha, so
			// OnTriggerExit can restore the full colour.
			player1.GetComponent<Renderer>().material.color = new Color(strikerColor.r,strikerColor.g,strikerColor.b,0f) ;
				isStrikerTouchingPlayerCoinsBetweenLines = true;
			// FreezeAll plus kinematic pins the coin in place; OnTriggerExit releases it again.
			col.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			col.gameObject.GetComponent<Rigidbody>().isKinematic = true;
		}
	}

	/// <summary>
	/// Repeats the enter checks every physics step, so the flags and frozen coins follow the
	/// striker as it is dragged.
	/// </summary>
	void OnTriggerStay(Collider col)
	{
		if(col.gameObject.tag == "sidecoins")
		{
			if(Vector3.Distance(col.gameObject.transform.position, transform.position) < 0.24f)
			{
				isStrikerTouchingSideCoins = false;
			}
			else
			{
				isStrikerTouchingSideCoins = true;
			}
			
		}
		if(col.gameObject.tag == "coins" && isStrikerAlignment)
		{
			player1.GetComponent<Renderer>().material.color = new Color(strikerColor.r,strikerColor.g,strikerColor.b,0f) ;
			isStrikerTouchingPlayerCoinsBetweenLines = true;
			col.gameObject.GetComponent<Rigidbody>().isKinematic = true;
			col.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		}
	}
    
	/// <summary>
	/// Leaving any side coin clears the side-coin flag regardless of distance.
	/// </summary>
	void OnTriggerExit(Collider col)
	{
		if(col.gameObject.tag == "sidecoins")
		{
			isStrikerTouchingSideCoins = false;
		}
		if(col.gameObject.tag == "coins" && isStrikerAlignment)
		{
			player1.GetComponent<Renderer>().material.color = strikerColor ;
			isStrikerTouchingPlayerCoinsBetweenLines = false;
			col.gameObject.GetComponent<Rigidbody>().isKinematic = false;
			// Back under physics, the coin may move only in the board plane: its y position and
			// all three rotations stay frozen.
			col.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
		}
	}

	/// <summary>
	/// Collision events fire only once the striker is a solid dynamic body, after it has been shot.
	/// </summary>
	void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.tag == "border")
		{
			// Volume wraps every 10 units of speed on the truncated value: speed 13.7 truncates to
			// 13, 13 % 10 = 3, volume 0.3; speed 10.0 gives 0.
			SoundManager.striker_border_AudioSource.volume = ((int)rb.velocity.magnitude  % 10)/10.0f;
			SoundManager.striker_border_AudioSource.Play ();
		}
		if (col.gameObject.tag == "coins")
		{
			// Same wrap without truncation: speed 13.7 gives 3.7 / 10 = 0.37 volume.
			SoundManager.striker_coin_AudioSource.volume = (rb.velocity.magnitude  % 10)/10.0f;
			SoundManager.striker_coin_AudioSource.Play ();
		}
		// Same alignment handling as the trigger events, for when the striker is solid while
		// aligned.
		if(col.gameObject.tag == "coins" && isStrikerAlignment)
		{
			player1.GetComponent<Renderer>().material.color = new Color(strikerColor.r,strikerColor.g,strikerColor.b,0f) ;
			isStrikerTouchingPlayerCoinsBetweenLines = true;
			col.gameObject.GetComponent<Rigidbody>().isKinematic = true;
		}
	}
	/// <summary>
	/// Keeps the touched coin frozen while contact lasts during alignment.
	/// </summary>
	void OnCollisionStay(Collision col)
	{
		if(col.gameObject.tag == "coins" && isStrikerAlignment)
		{
			player1.GetComponent<Renderer>().material.color = new Color(strikerColor.r,strikerColor.g,strikerColor.b,0f) ;
			isStrikerTouchingPlayerCoinsBetweenLines = true;
			col.gameObject.GetComponent<Rigidbody>().isKinematic = true;
			col.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		}
	}

	/// <summary>
	/// Undoes the alignment freeze and restores the striker colour, with the same plane-only
	/// constraints as OnTriggerExit.
	/// </summary>
	void OnCollisionExit(Collision col)
	{
		if(col.gameObject.tag == "coins" && isStrikerAlignment)
		{
			player1.GetComponent<Renderer>().material.color = strikerColor ;
			isStrikerTouchingPlayerCoinsBetweenLines = false;
			col.gameObject.GetComponent<Rigidbody>().isKinematic = false;
			col.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
		}
	}

	public void exitButton()
	{
	}

	public void newGameButton()
	{
	}


	public GameObject playerFoulScreen ;
	public GameObject playerFoulScreen2 ;

	public GameObject queenGO;
	private Vector3 queenStartPos;
	float clampValue;
	private Vector3 player1InitialPos, player2InitialPos;
	Quaternion striker1InitialRotation, striker2InitialRotation;
	public static bool isNewTurnStarted, isQueenPockettedSuccessfully;

    public static int player1PreviousScore, player2PreviousScore;

    public static int player1PockettedScore, player2PockettedScore;

    public GameObject player1Camera, player2Camera;

	public static float whiteHeightIndex;
	public static float blackHeightIndex;

	public static bool isWrongCoin;
	public GameObject wrongCoinMessageGO;

	public static GameObject queenCoin;

	public static Quaternion coinsInitialRotation;

	public GameObject coinGO;

	public static string whoGotQueen, whoWonBoard, boardwinner;

    public static bool isBoardWin;

	public static int playerWinByPoints;

	public GameObject boardWinScreen;

	public Text winMessageLabel;

	PinnedTransformGesture pinTG;

	public static bool isCarromGameStarted, isStrikerTouchingSideCoins, isStrikerTouchingPlayerCoinsBetweenLines;

	public GameObject progressBarImage_player1;
	public GameObject progressBarImage_player2;

	public GameObject pb1;
	public GameObject pb2;

	public static bool pb1active = false, pb2active = false;

	public static bool isCoinRotate = false;

	RaycastHit hit;

	public static int player1LastScore, player2LastScore;

	/// <summary>
	/// Hides the pause screen before any Start runs, so the board opens unpaused.
	/// </summary>
	void Awake()
	{
		pausedone = false;
		pausescreen.SetActive (false);
	}
	/// <summary>
	/// Resets every static and per-board value for a fresh board, places the striker and UI for
	/// player 1, and records the reference positions and rotations that later returns rely on.
	/// </summary>
	void Start()
	{
		
        // Putting both slider pointers at local x 0.46 makes Update derive a slider value of 0.46
        // / 4.6 = 0.1, the same speed factor shoot uses when the slider reads 0.
        sliderpointerx1.transform.localPosition = new Vector3(0.46f, sliderpointerx1.transform.localPosition.y, sliderpointerx1.transform.localPosition.z);
        sliderpointerx2.transform.localPosition = new Vector3(0.46f, sliderpointerx2.transform.localPosition.y, sliderpointerx2.transform.localPosition.z);

        isGameOver = false;
		whiteQueen = false;
		blackQueen = false;
		blackCoinsStack.Clear ();
		whiteCoinsStack.Clear ();
		isQueenBeingPlaced = false;
		gameStatusFlag = null;

        // Stored before any branch moves doneGO, so the player-2 layout can offset from the
        // untouched position.
        Vector3 doneGOInitialPos = doneGO.transform.position;

        childStrikerGO.SetActive(false);

		// Fixed at 1 here, so player 1's camera and layout are used when the board opens.
		playerDirection = 1;

		if(playerDirection == 1)
		{
			// The two strikers start at opposite ends of the board, z = -4.17 for player 1 and z =
			// 4.08 for player 2.
			player1InitialPos = new Vector3 (2.26f, 0.2f, (-4.17f * playerDirection ));
			player2InitialPos = new Vector3 (2.26f, 0.2f, (4.08f * playerDirection));
		}
		else
		{
			player1InitialPos = new Vector3 (2.26f, 0.2f,  4.08f );
			player2InitialPos = new Vector3 (2.26f, 0.2f, -4.17f );
		}

		if(playerDirection == 1)
		{
			// Player 1 starts, so only that camera is on and the striker goes to player 1's start
			// position.
			player1Camera.SetActive (true);
			player2Camera.SetActive (false);
			player1.transform.position = player1InitialPos;

            doneGO.transform.position = doneGOInitialPos;
            // The player-2 layouts use (0, 0, 1, 0), which is a 180° turn about z, to face the
            // opposite side of the screen.
            doneGO.transform.rotation = Quaternion.identity;
            coinSetsScreen.transform.rotation = Quaternion.identity;

            // Each player's strike button sits at x = ±410: y = -225 with no turn for player 1 and
            // y = 225 turned 180° for player 2. "right" and "default" share the same side.
            if (StrikeSelectionPanelScript.player1_StrikeDirection == "left")
            {
                readyToStrikePlayer_1.transform.localPosition = new Vector3(strikeButtonDirection * 410, -225f, 0f);
                readyToStrikePlayer_1.transform.localRotation = Quaternion.identity;
            }

            if (StrikeSelectionPanelScript.player1_StrikeDirection == "right")
            {
                readyToStrikePlayer_1.transform.localPosition = new Vector3(strikeButtonDirection * -410, -225f, 0f);
                readyToStrikePlayer_1.transform.localRotation = Quaternion.identity;
            }

            if (StrikeSelectionPanelScript.player1_StrikeDirection == "default")
            {
                readyToStrikePlayer_1.transform.localPosition = new Vector3(strikeButtonDirection * -410, -225f, 0f);
                readyToStrikePlayer_1.transform.localRotation = Quaternion.identity;
            }

            // Player 2's buttons use the opposite sign from player 1's for the same choice,
            // because their layout is turned to face the other edge of the screen.
            if (StrikeSelectionPanelScript.player2_StrikeDirection == "left")
            {
                readyToStrikePlayer_2.transform.localPosition = new Vector3(strikeButtonDirection * -410, 225f, 0f);
                readyToStrikePlayer_2.transform.localRotation = new Quaternion(0f, 0, 1f, 0f);
            }

            if (StrikeSelectionPanelScript.player2_StrikeDirection == "right")
            {
                readyToStrikePlayer_2.transform.localPosition = new Vector3(strikeButtonDirection * 410, 225f, 0f);
                readyToStrikePlayer_2.transform.localRotation = new Quaternion(0f, 0, 1f, 0f);
            }

            if (StrikeSelectionPanelScript.player2_StrikeDirection == "default")
            {
                readyToStrikePlayer_2.transform.localPosition = new Vector3(strikeButtonDirection * 410, 225f, 0f);
                readyToStrikePlayer_2.transform.localRotation = new Quaternion(0f, 0, 1f, 0f);
            }
        }
		else
		{
			player1Camera.SetActive (false);
			player2Camera.SetActive (true);
			player1.transform.position = player2InitialPos;

            coinSetsScreen.transform.rotation = new Quaternion(0f, 0f, 180f, 1f);

            doneGO.transform.position = doneGOInitialPos + new Vector3 (0f, 255f, 0f);
            doneGO.transform.rotation = new Quaternion(0f, 0f, 180f, 1f);

            if (StrikeSelectionPanelScript.player1_StrikeDirection == "left")
            {
                readyToStrikePlayer_1.transform.localPosition = new Vector3(strikeButtonDirection * -410, 225f, 0f);
                readyToStrikePlayer_1.transform.localRotation = new Quaternion(0f, 0, 1f, 0f);
            }

            if (StrikeSelectionPanelScript.player1_StrikeDirection == "right")
            {
                readyToStrikePlayer_1.transform.localPosition = new Vector3(strikeButtonDirection * 410, 225f, 0f);
                readyToStrikePlayer_1.transform.localRotation = new Quaternion(0f, 0, 1f, 0f);
            }

            if (StrikeSelectionPanelScript.player1_StrikeDirection == "default")
            {
                readyToStrikePlayer_1.transform.localPosition = new Vector3(strikeButtonDirection * 410, 225f, 0f);
                readyToStrikePlayer_1.transform.localRotation = new Quaternion(0f, 0, 1f, 0f);
            }

            if (StrikeSelectionPanelScript.player2_StrikeDirection == "left")
            {
                readyToStrikePlayer_2.transform.localPosition = new Vector3(strikeButtonDirection * 410, -225f, 0f);
                readyToStrikePlayer_2.transform.localRotation = Quaternion.identity;
            }

            if (StrikeSelectionPanelScript.player2_StrikeDirection == "right")
            {
                readyToStrikePlayer_2.transform.localPosition = new Vector3(strikeButtonDirection * -410, -225f, 0f);
                readyToStrikePlayer_2.transform.localRotation = Quaternion.identity;
            }

            if (StrikeSelectionPanelScript.player2_StrikeDirection == "default")
            {
                readyToStrikePlayer_2.transform.localPosition = new Vector3(strikeButtonDirection * -410, -225f, 0f);
                readyToStrikePlayer_2.transform.localRotation = Quaternion.identity;
            }
        }

        // The queen's starting local position is the board centre and also the spot where returned
        // coins are placed.
        carromCentre = queenGO.transform.localPosition;
        queenPosRef = queenGO.transform.localPosition;
        whitePosRef = whiteRef.transform.localPosition;
        blackPosRef = blackRef.transform.localPosition;
        
		// Rotations are copied from the reference coins so returned coins lie the same way as the
		// originals.
		coinRotationValue = whiteRef.transform.localRotation;
		blackRefCoinRotation = blackRef.transform.localRotation;

		queenBelong = null;

		// Clears the previous board's shot log so old "foul" or "red" entries cannot affect the
		// first turn.
		coinsPockettedList.Clear ();

		coinsInHoleCount = 0;
		pockettedCount = 0;
		dueCountIndex = 0;

		// The striker starts as a weightless trigger so it can be dragged into place without
		// pushing coins.
		player1.GetComponent<MeshCollider>().isTrigger = true;
		player1.GetComponent<Rigidbody>().useGravity = false;
		// Caps the frame rate at 60; the rest checks in Update run once per frame.
		Application.targetFrameRate = 60;
		isCoinTouching_OtherCoins_BoardCircle = false;
		player1Points = 0;
		player2Points = 0;

		// The striker's original colour, read before any press or alignment changes it, so the
		// alignment code can restore it.
		strikerColor = player1.GetComponent<Renderer>().material.color ;

		isCoinBeingPlaced = false;
		isCoinPlacementPossible = false;
		// Placement starts with no coins pending; "none" is the prefix every returned coin name is
		// appended to.
		coinPlacementName = "none";
		numberOfCoinsToBePlaced = 0;

		whiteDueCount = 0;
		blackDueCount = 0;

		player1LastScore = 0;
		player2LastScore = 0;

		// World-space centre, while carromCentre above is the same point in local space.
		carromCentrePosition = queenGO.transform.position;

		strikerInitialRotation = player1.transform.rotation;

		isCoinRotate = false;

		readyToStrikeText_player1.SetActive (false);
		readyToStrikeText_player2.SetActive (false);

		isStrikerTouchingPlayerCoinsBetweenLines = false;
		isStrikerTouchingSideCoins = false;

		// All shooting controls start hidden; the first turn setup in Update shows the right ready
		// button.
		readyToStrikePlayer_1.SetActive (false);
		slider1.SetActive (false);
		slider2.SetActive (false);
		readyToStrikePlayer_2.SetActive (false);
		shoot1.SetActive (false);
		shoot2.SetActive (false);

		isCarromGameStarted = false;
		coinSetsScreen.SetActive (true);

		// Both camera layers get a mask with only bit 6 set (1 << 6 = 64), so their touch hits are
		// limited to that layer.
		firstPlayerCamera.GetComponent<CameraLayer>().LayerMask = 1<<6;
		
		secondPlayerCamera.GetComponent<CameraLayer>().LayerMask = 1<<6;

		currentPlayerName = "player1";

		playerWinByPoints = 0;
		boardWinScreen.SetActive(false);
		isBoardWin = false;
		whoGotQueen = "none";
		whoWonBoard = "none";

		// Kept so other scripts can restore coins to the rotation they had when the board opened.
		coinsInitialRotation = coinGO.transform.rotation;


		wrongCoinMessageGO.SetActive (false);
		isWrongCoin = false;

		whiteHeightIndex = 0f;
		blackHeightIndex = 0f;

		isStrikerFoul = false;
		isQueenPockettedSuccessfully = false;
		// World position the queen returns to whenever an uncovered queen has to be put back.
		queenStartPos = queenGO.transform.position;

        isQueenRequireBlackCoin = false;
		isQueenRequireWhiteCoin = false;

		isQueenRequireCommonCoin = false;

		player1PreviousScore = 0;
		player2PreviousScore = 0;

        playerFoulScreen2.SetActive(false);
        playerFoulScreen.SetActive(false);

        // Landscape orientation is forced here because the button positions and rotations above
        // assume it.
        Screen.orientation = ScreenOrientation.LandscapeLeft;

		player1PockettedScore = 0;
		player2PockettedScore = 0;
        isNewTurnStarted = false;

        isWhitePocketted = false;
		isBlackPocketted = false;
		isQueenPocketted = false;
		playerTurn = 0;
		// A stronger gravity of -18 on y, applied to every rigidbody in the scene, settles coins
		// on the board faster.
		Physics.gravity = new Vector3(0f,-18f,0f);

        direction = 1;
        // Cached striker body; Update, OnPressed, shoot and the collision sounds read its
        // velocity, so none of them may run before Start.
        rb = player1.GetComponent<Rigidbody>();
	}

	public GameObject strikerAlignmentPlayer_1;
	public GameObject readyToStrikePlayer_1;
	public GameObject shoot1;

    public GameObject sliderx1, sliderpointerx1, sp1parent;

	public GameObject strikerAlignmentPlayer_2;
	public GameObject readyToStrikePlayer_2;
	public GameObject shoot2;

    public GameObject sliderx2, sliderpointerx2, sp2parent;

	public GameObject firstPlayerCamera, secondPlayerCamera;

	public GameObject coinSetsScreen;
 
	public GameObject pausescreen;
	public static bool pausedone;

	public GameObject player1;

	private Vector3 firstTouchPosition;
	private Vector3 secondTouchPosition;
	private Vector3 currentTouchMovement;

	/// <summary>
	/// Shot strength worked out from touch movement and reset to 0 on each press or new touch.
	/// </summary>
	private float force = 10.0f;

	public static bool isWhitePocketted;
	public static bool isBlackPocketted;
	public static bool isQueenPocketted;
	public static bool isQueenRequireBlackCoin, isQueenRequireWhiteCoin, isQueenRequireCommonCoin;

	/// <summary>
	/// Rigidbodies watched for rest after a shot; Update reads indices 0 to 18, so the list needs
	/// at least 19 entries.
	/// </summary>
	public List<Rigidbody> coinsCollection = new List<Rigidbody>();

	/// <summary>
	/// Coins whose local height Update caps each frame.
	/// </summary>
	public List<GameObject> coinList = new List<GameObject>();

	/// <summary>
	/// Stacks of pocketed coins per colour: the last entry is the most recent, and it is the one
	/// returned first on a foul or a due.
	/// </summary>
	public static List<GameObject> whiteCoinsStack = new List<GameObject>();
	public static List<GameObject> blackCoinsStack = new List<GameObject>();

	private Rigidbody rb;
	/// <summary>
	/// True while the striker is being positioned for a turn; it turns on the coin-freezing
	/// behaviour of the trigger and collision handlers.
	/// </summary>
	public static bool isStrikerAlignment = false;
	public static bool isReadyToStrike ;
	private bool isStrikeDone = false;
	private Vector3 strikerLastPosition;
	/// <summary>
	/// 0 is player 1's turn and 1 is player 2's; Update changes it only after all movement has
	/// stopped.
	/// </summary>
	public static int playerTurn;
	public static string currentPlayerName;

	private bool isStrikerFoul;

	/// <summary>
	/// Press, release and drag gestures on this object are tied to the handlers here and untied in
	/// OnDisable, so a disabled board ignores touches.
	/// </summary>
	void OnEnable()
	{
		GetComponent<PressGesture>().Pressed += OnPressed;
		GetComponent<ReleaseGesture>().Released += OnReleased;
		GetComponent<TransformGesture>().Transformed += OnDrag;
	}

	void OnDisable()
	{
		//unsubscribe in OnDisable
		GetComponent<PressGesture>().Pressed -= OnPressed;
		GetComponent<ReleaseGesture>().Released -= OnReleased;
		GetComponent<TransformGesture>().Transformed -= OnDrag;
	}

	/// <summary>
	/// Same force calculation as OnDrag but capped at 35 instead of 30.
	/// </summary>
	void OnFlicked(object sender, System.EventArgs e)
	{
        FlickGesture gesture = sender as FlickGesture;
        if (isReadyToStrike && !isCoinBeingPlaced)
        {
            secondTouchPosition = new Vector3 (gesture.ScreenPosition.x * direction, gesture.ScreenPosition.y * direction, gesture.ScreenPosition.y * direction);

            // The third component repeats the y change, so the length is sqrt(dx² + 2·dy²): dx =
            // 30, dy = 40 gives sqrt(900 + 3200) ≈ 64.
            currentTouchMovement = new Vector3 (secondTouchPosition.x - firstTouchPosition.x, secondTouchPosition.y - firstTouchPosition.y, secondTouchPosition.y - firstTouchPosition.y);

            // 0.1 scales pixels to force: a 64-pixel movement gives 6.4, and movements past 350
            // pixels hit the cap of 35.
            force = currentTouchMovement.magnitude * 0.1f;
            force = Mathf.Clamp (force, 0f, 35f);
        }
	}

	/// <summary>
	/// Tints this object green on every drag step, even when no shot is being prepared.
	/// </summary>
	void OnDrag(object sender, System.EventArgs e)
	{
		// OnReleased and shoot set the colour back to white.
		GetComponent<Renderer> ().material.color = Color.green;

		TransformGesture gesture = sender as TransformGesture;
        
		if (isReadyToStrike && !isCoinBeingPlaced)
		{
            secondTouchPosition = new Vector3 (gesture.ScreenPosition.x * direction, gesture.ScreenPosition.y * direction, gesture.ScreenPosition.y * direction);

            currentTouchMovement = new Vector3 (secondTouchPosition.x - firstTouchPosition.x, secondTouchPosition.y - firstTouchPosition.y, secondTouchPosition.y - firstTouchPosition.y);

            force = currentTouchMovement.magnitude * 0.1f;
            force = Mathf.Clamp (force, 0f, 30f);
        }
	}

	/// <summary>
	/// Applies the pinned transform gesture's rotation directly to this transform.
	/// </summary>
	void OnRotate(object sender, System.EventArgs e)
	{        
		PinnedTransformGesture gesture = sender as PinnedTransformGesture;

		gesture.ApplyTransform(transform);
	}

	/// <summary>
	/// Acts only on a striker at rest: the press turns it cyan and makes it a weightless kinematic
	/// trigger again, so a moving striker cannot be grabbed.
	/// </summary>
	void OnPressed(object sender, System.EventArgs e)
	{
        if (rb.velocity == Vector3.zero)
        {
            GetComponent<Renderer>().material.color = Color.cyan;

			GetComponent<Rigidbody> ().useGravity = false;
			GetComponent<MeshCollider> ().isTrigger = true;
			GetComponent<Rigidbody> ().isKinematic = true;
			if(isReadyToStrike)
			{
				force = 0f;
			}
        }
    }

	/// <summary>
	/// Fires the striker when a shot is armed and no coin is being placed; otherwise, if the
	/// striker is at rest, it only brings back the current player's ready button.
	/// </summary>
	void OnReleased(object sender, System.EventArgs e)
    {
        childStrikerGO.SetActive(false);
        GetComponent<Renderer>().material.color = Color.white;
        if (isReadyToStrike && !isCoinBeingPlaced)
        {
			// Making the body dynamic and solid here lets physics take over from the drag.
			player1.GetComponent<Rigidbody>().isKinematic = false;
			player1.GetComponent<Rigidbody>().useGravity = true;
			player1.GetComponent<MeshCollider>().isTrigger = false;
			// A shot counts only if the striker already moves; then the "null" entry and the
			// cleared isNewTurnStarted start Update's wait for rest.
			if(player1.GetComponent<Rigidbody>().velocity.magnitude > 0)
			{
				isNewTurnStarted = false;
				coinsPockettedList.Add("null");
			}
			// Disarming the shot right away means a second release cannot fire again.
			isReadyToStrike = false;
			raystiker.strikedone = true;
			isReadyToStrike = false;
			slider1.SetActive(false);
            slider2.SetActive(false);
            shoot1.SetActive(false);
            shoot2.SetActive(false);
        }
		else
		{
            // With no shot armed and the striker still, only the current player's ready button
            // stays visible.
            if (rb.velocity == Vector3.zero)
            {
                isReadyToStrike = false;
				raystiker.strikedone = true;

                if (playerTurn == 0)
                {
                    readyToStrikePlayer_1.SetActive(true);
                    shoot1.SetActive(false);
                    shoot2.SetActive(false);
                    slider1.SetActive(false);
                    slider2.SetActive(false);
                    readyToStrikePlayer_2.SetActive(false);
                }

                else
                {
                    readyToStrikePlayer_1.SetActive(false);
                    shoot1.SetActive(false);
                    shoot2.SetActive(false);
                    slider1.SetActive(false);
                    slider2.SetActive(false);
                    readyToStrikePlayer_2.SetActive(true);
                }
            }
		}
    }

    /// <summary>
    /// Fires the striker from the UI button: direction from this object toward director, flattened
    /// to the board plane, and speed from the current player's slider.
    /// </summary>
    public void shoot()
    {
        childStrikerGO.SetActive(false);
        GetComponent<Renderer>().material.color = Color.white;
        if (isReadyToStrike && !isCoinBeingPlaced)
        {
            sp1parent.SetActive(false);
            sp2parent.SetActive(false);
            LineRenderer.SetActive(false);
            player1.GetComponent<Rigidbody>().isKinematic = false;
            player1.GetComponent<Rigidbody>().useGravity = true;
            player1.GetComponent<MeshCollider>().isTrigger = false;
            // Stops the current player's progress bar animation so it holds its last frame.
            if (playerTurn == 0)
            {
                Debug.Log("shoot1_done _now");

                progressBarImage_player1.GetComponent<Animator>().speed = 0f;

                if (sliderx1.GetComponent<Slider>().value == 0)
                {
                    // A slider at 0 falls back to the 0.1 factor: unit direction × 0.1 × 25 gives
                    // a speed of 2.5.
                    player1.GetComponent<Rigidbody>().velocity = new Vector3((director.transform.position - transform.position).normalized.x, 0f, (director.transform.position - transform.position).normalized.z) * 0.1f * 25;
                }
                else
                {
                    // Speed is slider value × 25; a pointer at local x 2.3 gives a value of 2.3 /
                    // 4.6 = 0.5 and a speed of 12.5, within whatever range the Slider clamps to.
                    player1.GetComponent<Rigidbody>().velocity = new Vector3((director.transform.position - transform.position).normalized.x, 0f, (director.transform.position - transform.position).normalized.z) * sliderx1.GetComponent<Slider>().value * 25;
                }
            }
            else
            {
                Debug.Log("shoot2_done _now");

                progressBarImage_player2.GetComponent<Animator>().speed = 0f;

                if (sliderx2.GetComponent<Slider>().value == 0)
                {
                    player1.GetComponent<Rigidbody>().velocity = new Vector3((director.transform.position - transform.position).normalized.x, 0f, (director.transform.position - transform.position).normalized.z) * 0.1f * 25;
                }
                else
                {
                    player1.GetComponent<Rigidbody>().velocity = new Vector3((director.transform.position - transform.position).normalized.x, 0f, (director.transform.position - transform.position).normalized.z) * sliderx2.GetComponent<Slider>().value * 25;
                }
            }
            // As in OnReleased, a moving striker logs "null" and clears isNewTurnStarted, so
            // Update starts waiting for rest.
            if (player1.GetComponent<Rigidbody>().velocity.magnitude > 0)
            {
                isNewTurnStarted = false;
                coinsPockettedList.Add("null");
            }
			isReadyToStrike = false;
			raystiker.strikedone = true;

            slider1.SetActive(false);
			slider2.SetActive(false);
			shoot1.SetActive(false);
			shoot2.SetActive(false);
            pb1.SetActive(false);
            pb2.SetActive(false);
            sliderx1.SetActive(false);
            sliderx2.SetActive(false);
        }
		else
		{
            // Without an armed shot the aim line still hides, and a striker at rest gets its ready
            // button back.
            LineRenderer.SetActive(false);
            if (rb.velocity == Vector3.zero)
            {
                isReadyToStrike = false;

                if (playerTurn == 0)
                {
                    readyToStrikePlayer_1.SetActive(true);
                    slider1.SetActive(false);
                    slider2.SetActive(false);
                    shoot1.SetActive(false);
                    shoot2.SetActive(false);
                    sliderx1.SetActive(false);
                    readyToStrikePlayer_2.SetActive(false);
                }

                else
                {
                    readyToStrikePlayer_1.SetActive(false);
                    slider1.SetActive(false);
                    slider2.SetActive(false);
                    shoot1.SetActive(false);
                    shoot2.SetActive(false);
                    sliderx1.SetActive(false);
                    readyToStrikePlayer_2.SetActive(true);
                }
            }
            sp1parent.SetActive(false);
            sp2parent.SetActive(false);
            pb1.SetActive(false);
            pb2.SetActive(false);
        }
    }

	/// <summary>
	/// Records where the aim drag starts; with several touches in the list, the last one is the one
	/// kept.
	/// </summary>
	void OnTouchesBegan(List<TouchScript.TouchPoint> touches)
	{
        if (isReadyToStrike)
        {
            force = 0f;
            foreach (TouchScript.TouchPoint currentTouch in touches)
            {
                // Scaled by direction exactly like the later drag positions, so the difference
                // between them stays consistent.
                firstTouchPosition = new Vector3 (currentTouch.Position.x * direction, currentTouch.Position.y * direction, currentTouch.Position.y * direction);
            }
        }
	}
    // Update is called once per frame
    void Update()
    {

        // The slider value follows the pointer's local x divided by 4.6: x = 0.46 gives 0.1 and x
        // = 4.6 gives 1.
        if(sliderx1.activeInHierarchy && sliderpointerx1.activeInHierarchy)
        {
			sliderx1.GetComponent<Slider>().value = (sliderpointerx1.transform.localPosition.x)/4.6f;
        }

		if(sliderx2.activeInHierarchy && sliderpointerx2.activeInHierarchy)
        {
			sliderx2.GetComponent<Slider>().value = (sliderpointerx2.transform.localPosition.x)/4.6f;
        }

        // Aim follows the s1 or s2 local x at 18° per unit; player 2's angle is turned a further
        // -180° to face the other way. For example, x = 2 gives 36° for player 1 and -144° for
        // player 2.
        if (playerTurn == 0)
        {
			transform.localRotation = Quaternion.Euler (new Vector3 (0f, 0f, s1.transform.localPosition.x * 18f) );
        }
        else
        {
            transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, s2.transform.localPosition.x * 18f - 180f));
        }

        // Consumes GameUIScript's one-shot flag: it is copied into this board's state and cleared,
        // so it is handled once.
        if (GameUIScript.isGameEnded)
        {
            gameStatusFlag = "Ended";
            isGameEnded = true;
            GameUIScript.isGameEnded = false;
        }

		// Pulls the striker back to local z 0.0691 whenever it passes 0.089.
		if(player1.transform.localPosition.z > 0.089f)
		{
			player1.transform.localPosition = new Vector3(player1.transform.localPosition.x, player1.transform.localPosition.y, 0.0691f);
		}

		// Any coin above local height 2.5 is put back at 2.487, keeping x and z.
		for(int noOfCoins = 0; noOfCoins < coinList.Count; noOfCoins ++)
		{

			if(coinList[noOfCoins].transform.localPosition.y > 2.5f)
			{
				coinList[noOfCoins].transform.localPosition = new Vector3(coinList[noOfCoins].transform.localPosition.x, 2.487f, coinList[noOfCoins].transform.localPosition.z);
			}
		}

        // The label pair for the unused camera is disabled, so only the labels facing the active
        // player are shown.
        if (playerDirection == 1)

        {
            player1DueCountLabel.text = whiteDueCount.ToString();
            player2DueCountLabel.text = blackDueCount.ToString();

            player1DueCountLabelAsCameraII.enabled = false;
            player2DueCountLabelAsCameraI.enabled = false;
        }
        else
        {
            player1DueCountLabel.enabled = false;
            player2DueCountLabel.enabled = false;

            // Labels for the other camera layout show the counts crossed over: player 1's label
            // shows blackDueCount.
            player1DueCountLabelAsCameraII.text = blackDueCount.ToString();
            player2DueCountLabelAsCameraI.text = whiteDueCount.ToString();
        }

		// Runs once, in the frame after the rest check sets isBoardWin, because this block comes
		// before that check in Update.
		if(isBoardWin && !isGameOver)
		{
			gameStatusFlag = "Finish";

			// Margin = score difference, plus 5 for the queen when the winner holds it, plus the
			// loser's due coins. With 9 against 6, the queen with player 1 and blackDueCount 1,
			// the margin is 3 + 5 + 1 = 9.
			if(player1PockettedScore > player2PockettedScore)
			{
				playerWinByPoints = player1PockettedScore - player2PockettedScore;
				if(whoGotQueen == "player1")
				{
					whoWonBoard = "player1";
					playerWinByPoints = playerWinByPoints + 5 + blackDueCount ;
				}
				else if(whoGotQueen == "player2")
				{
					whoWonBoard = "player1";
					playerWinByPoints = playerWinByPoints + blackDueCount ;
				}
				else
				{
					// With no queen holder recorded, playerTurn alone picks the winner: 0 gives
					// player 2 a margin with whiteDueCount and 1 gives player 1 one with
					// blackDueCount.
					switch(playerTurn)
					{
					case 0:
						whoWonBoard = "player2";
						playerWinByPoints = playerWinByPoints + 5 + whiteDueCount ;
						break;
					case 1:
						whoWonBoard = "player1";
						playerWinByPoints = playerWinByPoints + 5 + blackDueCount;
						break;
					}
				}
			}
			else if(player2PockettedScore > player1PockettedScore)
			{
				playerWinByPoints = player2PockettedScore - player1PockettedScore;
				if(whoGotQueen == "player2")
				{
					whoWonBoard = "player2";
					playerWinByPoints = playerWinByPoints + 5 + whiteDueCount ;
				}
				else if(whoGotQueen == "player1")
				{
					whoWonBoard = "player2";

					playerWinByPoints = playerWinByPoints + whiteDueCount ;
				}
				else
				{
					switch(playerTurn)
					{
					case 0:
						whoWonBoard = "player2";
						
						playerWinByPoints = playerWinByPoints + 5 + whiteDueCount ;
						break;
					case 1:
						whoWonBoard = "player1";
						playerWinByPoints = playerWinByPoints + 5 + blackDueCount;
						break;
					}
				}
			}
			else if(player2PockettedScore == player1PockettedScore)
			{
				// On equal scores, playerTurn picks the winner, and the 5 points and the dues are
				// added to whatever playerWinByPoints holds, which Start sets to 0.
				if(playerTurn == 0)
				{
					whoWonBoard = "player2";

					playerWinByPoints = playerWinByPoints + 5 + whiteDueCount ;
				}
				else
				{

					whoWonBoard = "player1";
					playerWinByPoints = playerWinByPoints + 5 + blackDueCount ;
				}
			}


			boardWinScreen.SetActive(true);
			// Adds 1 to a PlayerPrefs counter and reports the new total to the platform
			// leaderboard; the callback ignores the result.
			if(!reported)
			{
				PlayerPrefs.SetFloat("topcarromstar",PlayerPrefs.GetFloat("topcarromstar") + 1);
				Social.ReportScore((long) PlayerPrefs.GetFloat("topcarromstar"), "YOUR_LEADERBOARD_ID", (bool success) => {
				});
				reported = true;
			}

			// A whoWonBoard outside these two cases leaves the win message unchanged.
			switch(whoWonBoard)
			{
			case "player1":
				singleBoardWinner = "Player 1";
				winMessageLabel.text = singleBoardWinner + " has won the board";
				gameStatusFlag = "Finish";
				break;
			case "player2":
				singleBoardWinner = "Player 2";
				winMessageLabel.text = singleBoardWinner + " has won the board";
				gameStatusFlag = "Finish";
				break;
			}
			// The same single-bit mask Start sets, applied to both cameras again when the board
			// ends.
			firstPlayerCamera.GetComponent<CameraLayer>().LayerMask = 1<<6;
			secondPlayerCamera.GetComponent<CameraLayer>().LayerMask = 1<<6;
		

			// isBoardWin is cleared and isGameOver set, so neither this block nor the win test
			// further down fires again.
			isBoardWin = false;
			isGameOver = true;
		}

		// Turn processing waits for a striker at exactly zero velocity and for a shot to have been
		// fired; setting up the next turn sets isNewTurnStarted again, which stops this block
		// repeating.
		if(rb.velocity == Vector3.zero && !isNewTurnStarted)
		{

			// Each of the 19 coins must be at or below 0.002 speed; a single one still moving
			// delays everything to a later frame.
			if(coinsCollection[0].velocity.magnitude <= 0.002f)
			{
				if(coinsCollection[1].velocity.magnitude <= 0.002f)
				{
					if(coinsCollection[2].velocity.magnitude <= 0.002f)
					{
						if(coinsCollection[3].velocity.magnitude <= 0.002f)
						{
							if(coinsCollection[4].velocity.magnitude <= 0.002f)
							{
								if(coinsCollection[5].velocity.magnitude <= 0.002f)
								{
									if(coinsCollection[6].velocity.magnitude <= 0.002f)
									{
										if(coinsCollection[7].velocity.magnitude <= 0.002f)
										{
											if(coinsCollection[8].velocity.magnitude <= 0.002f)
											{
												if(coinsCollection[9].velocity.magnitude <= 0.002f)
												{
													if(coinsCollection[10].velocity.magnitude <= 0.002f)
													{
														if(coinsCollection[11].velocity.magnitude <= 0.002f)
														{
															if(coinsCollection[12].velocity.magnitude <= 0.002f)
															{
																if(coinsCollection[13].velocity.magnitude <= 0.002f)
																{
																	if(coinsCollection[14].velocity.magnitude <= 0.002f)
																	{
																		if(coinsCollection[15].velocity.magnitude <= 0.002f)
																		{
																			if(coinsCollection[16].velocity.magnitude <= 0.002f)
																			{
																				if(coinsCollection[17].velocity.magnitude <= 0.002f)
																				{
																					if(coinsCollection[18].velocity.magnitude <= 0.002f)
																					{

																						// Counts pocketed coins by colour; two "white"
																						// entries make whiteCoinsInTurn 2, which FoulRoutine
																						// uses if the striker was pocketed too.
																						for (int i = 0; i < coinsPockettedList.Count; i++) 
																						{
																							if(coinsPockettedList[i] == "white")
																							{
																								whiteCoinsInTurn ++;
																							}
																							if(coinsPockettedList[i] == "black")
																							{
																								blackCoinsInTurn ++;
																							}
																						}	
																						// Started by name, the coroutine returns coins for
																						// the foul at once and hides the foul screens half a
																						// second later.
																						if(isStrikerFoul)
																						{
																							StartCoroutine("FoulRoutine");
																						}

																						// Pays back owed white coins one at a time while the
																						// stack has any: 2 due with 1 on the stack returns 1
																						// and leaves whiteDueCount at 1.
																						if(whiteDueCount > 0)
																						{
																							while(whiteDueCount > 0 && whiteCoinsStack.Count > 0)
																							{
                                                                                                SoundManager.foulAudioSource.Play();
																								whiteCoinsStack[whiteCoinsStack.Count - 1].GetComponent<Rigidbody>().isKinematic = true;
																								whiteCoinsStack[whiteCoinsStack.Count - 1].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                                                                                                whiteCoinsStack[whiteCoinsStack.Count - 1].transform.localRotation = coinRotationValue;
                                                                                                // Owed coins of both colours go to the queen's
                                                                                                // reference position with the white reference
                                                                                                // rotation, unlike coins returned in FoulRoutine.
                                                                                                whiteCoinsStack[whiteCoinsStack.Count - 1].transform.localPosition = queenPosRef;

																								numberOfCoinsToBePlaced ++;
                                                                                                whiteDueCount--;
																								player1PockettedScore -- ;
																								isCoinBeingPlaced = true;

																								// The returned coin is made a weightless trigger
																								// with dragging turned on, so the player can place
																								// it without disturbing other coins.
																								coinPlacementName += whiteCoinsStack[whiteCoinsStack.Count - 1].name;
																								whiteCoinsStack[whiteCoinsStack.Count - 1].GetComponent<Rigidbody>().useGravity = false;
																								whiteCoinsStack[whiteCoinsStack.Count - 1].GetComponent<MeshCollider>().isTrigger = true;
                                                                                                whiteCoinsStack[whiteCoinsStack.Count - 1].GetComponent<CoinDragScript>().enabled = true;
																								whiteCoinsStack[whiteCoinsStack.Count - 1].transform.GetChild(0).gameObject.SetActive(true) ;
																								whiteCoinsStack[whiteCoinsStack.Count - 1].transform.GetChild(1).gameObject.SetActive(true) ;

																								whiteCoinsStack.RemoveAt(whiteCoinsStack.Count - 1);
																								whiteHeightIndex -= 0.5f;
																							}
																						}
																						if(blackDueCount > 0)
																						{
																							// One coin comes back for each coin due, while the
																							// stack still has one.
																							while(blackDueCount > 0 && blackCoinsStack.Count > 0)
																							{
                                                                                                SoundManager.foulAudioSource.Play();
																								blackCoinsStack[blackCoinsStack.Count - 1].GetComponent<Rigidbody>().isKinematic = true;
																								blackCoinsStack[blackCoinsStack.Count - 1].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                                                                                                blackCoinsStack[blackCoinsStack.Count - 1].transform.localRotation = coinRotationValue;
                                                                                                blackCoinsStack[blackCoinsStack.Count - 1].transform.localPosition = queenPosRef;

																								numberOfCoinsToBePlaced ++;

                                                                                                blackDueCount--;
																								player2PockettedScore -- ;
																								isCoinBeingPlaced = true;

																								coinPlacementName += blackCoinsStack[blackCoinsStack.Count - 1].name;
																								blackCoinsStack[blackCoinsStack.Count - 1].GetComponent<Rigidbody>().useGravity = false;
                                                                                                blackCoinsStack[blackCoinsStack.Count - 1].GetComponent<MeshCollider>().isTrigger = true;
                                                                                                blackCoinsStack[blackCoinsStack.Count - 1].GetComponent<CoinDragScript>().enabled = true;
																								blackCoinsStack[blackCoinsStack.Count - 1].transform.GetChild(0).gameObject.SetActive(true) ;
																								blackCoinsStack[blackCoinsStack.Count - 1].transform.GetChild(1).gameObject.SetActive(true) ;

																								blackCoinsStack.RemoveAt(blackCoinsStack.Count - 1);
																								blackHeightIndex -= 0.5f;
																							}
																						}

																						// When a win has already been flagged, no turn is
																						// chosen, and the list and counters are kept.
																						if(!isBoardWin)
																						{
																							// Player 1's turn during play: pocketing a white
																							// coin keeps the turn, and the else-if chain after
																							// this block handles every other case, including
																							// play not yet started.
																							if((playerTurn == 0) && (isCarromGameStarted==true))
																							{
																								if(coinsPockettedList.Contains("white"))
																								{
																									playerTurn = 0;
																									// The queen becomes player 1's when it is pocketed
																									// together with a white coin, without a foul, while
																									// a cover is still required.
																									if(coinsPockettedList.Contains("red") && !coinsPockettedList.Contains("foul") && isQueenRequireWhiteCoin == true)
																									{
																										whoGotQueen = "player1";
																										isQueenRequireWhiteCoin = false;
																										isQueenRequireCommonCoin = false;
																									}
																									// Any white coin without a foul clears the pending
																									// cover requirement, so the queen stays with player
																									// 1.
																									if(isQueenRequireWhiteCoin && !coinsPockettedList.Contains("foul"))
																									{
																										isQueenRequireWhiteCoin = false;
																										isQueenRequireCommonCoin = false;
																									}
																								}

																								else if(coinsPockettedList.Contains("red"))
																								{
																									// The queen alone keeps the turn but leaves the
																									// cover flags set; player 1 must pocket a white coin
																									// next shot or the queen is put back.
																									playerTurn = 0;
																									whoGotQueen = "player1";
																									isQueenRequireWhiteCoin = true;
																									isQueenRequireCommonCoin = true;
																								}
																								else if(player2PockettedScore >= 9)
																								{
																									// When player 2 already has 9 or more, player 1
																									// keeps the turn even after pocketing nothing.
																									playerTurn = 0;
																								}
																								else
																								{
																									playerTurn = 1;
																								}
																							}
																							else if(coinsPockettedList.Contains("black"))
																							{
																								// Player 2's turn, or play not started: pocketing a
																								// black coin gives player 2 the turn, and the same
																								// queen rules apply with black as the cover colour.
																								playerTurn = 1;
																								if(coinsPockettedList.Contains("red") && !coinsPockettedList.Contains("foul") && isQueenRequireBlackCoin == true)
																								{
																									whoGotQueen = "player2";
																									isQueenRequireBlackCoin = false;
																									isQueenRequireCommonCoin = false;
																								}
																								if(isQueenRequireBlackCoin && !coinsPockettedList.Contains("foul"))
																								{
																									isQueenRequireBlackCoin = false;
																									isQueenRequireCommonCoin = false;
																								}
																							}
																							
																							else if(coinsPockettedList.Contains("red"))
																							{
																								// The queen alone gives player 2 the turn and
																								// requires a black coin as cover.
																								playerTurn = 1;
																								whoGotQueen = "player2";
																								isQueenRequireBlackCoin = true;
																								isQueenRequireCommonCoin = true;
																							}
																							else if(player1PockettedScore >= 9)
																							{
																								// With player 1 on 9 or more, an empty shot still
																								// hands the turn to player 2; otherwise it returns
																								// to player 1.
																								playerTurn = 1;
																							}
																							else
																							{
																								playerTurn = 0;
																							}

																							// Nine pocketed coins for either player flag a win,
																							// which the block near the top of Update handles in
																							// the next frame.
																							if((player1PockettedScore >= 9 || player2PockettedScore >= 9) && !isGameOver)
																							{
																								isBoardWin = true;
																							}

																							// Sets up player 1's turn: the striker becomes a
																							// weightless kinematic trigger at player 1's start,
																							// alignment is switched on, and player 1's ready
																							// button and camera are shown.
																							if((playerTurn == 0) && (isCarromGameStarted==true) && !isBoardWin)
																							{
																								readyToStrikeText_player2.SetActive(false);

																								// Aim direction is forward for player 1 and back for
																								// player 2.
																								raystiker.direction = Vector3.forward;
                                        raystiker.strikedone = false;

																								player1.GetComponent<MeshCollider>().isTrigger = true;
																								player1.GetComponent<Rigidbody>().useGravity = false;

																								// Saves player 1's score as the turn starts.
																								player1LastScore = player1PockettedScore;
																								player1.GetComponent<Rigidbody>().isKinematic = true;
																								isNewTurnStarted = true;
																								isStrikerAlignment = true;
																								isReadyToStrike = false;
																								readyToStrikePlayer_1.SetActive(true);
                                        shoot1.SetActive(false);
                                        shoot2.SetActive(false);
																								readyToStrikePlayer_2.SetActive(false);
																								player1.GetComponent<Rigidbody>().isKinematic = true;
																								currentPlayerName = "player1";

																								// The camera follows the layout: with
																								// playerDirection 1, player1Camera belongs to player
																								// 1.
																								if(playerDirection == 1)
																								{
																									player1Camera.SetActive(true);
																									player2Camera.SetActive (false);
																								}
																								else
																								{
																									player1Camera.SetActive(false);
																									player2Camera.SetActive (true);
																								}
																								// Moves this object, not the player1 striker
																								// reference, to player 1's start position.
																								transform.position = player1InitialPos;


																								// A queen still waiting for player 2's black cover
																								// goes back to its start for placement. Together
																								// with the next block this runs whenever the flag is
																								// true, because the two score tests cover every
																								// case.
																								if(player2PockettedScore == player2PreviousScore && isQueenRequireBlackCoin == true)
																								{
																									blackQueen = false;
																									queenBelong = null;
																									whoGotQueen = "none";
																									queenGO.transform.position = queenStartPos;
																									isQueenBeingPlaced = true;
																									queenGO.transform.GetChild(0).gameObject.SetActive(true) ;
																									queenGO.transform.GetChild(1).gameObject.SetActive(true) ;
																									queenGO.GetComponent<QueenCoinDragScript>().enabled = true;
																									queenGO.GetComponent<Rigidbody>().useGravity = false;
																									queenGO.GetComponent<MeshCollider>().isTrigger = true;
																									queenGO.GetComponent<Rigidbody>().isKinematic = true;
																									queenGO.transform.localRotation = coinRotationValue;
																									isQueenRequireBlackCoin = false;
																									isQueenRequireCommonCoin = false;
																								}
																								if(player2PockettedScore != player2PreviousScore && isQueenRequireBlackCoin == true)
																								{
																									blackQueen = false;
																									queenBelong = null;
																									whoGotQueen = "none";
																									queenGO.transform.position = queenStartPos;
																									isQueenBeingPlaced = true;
																									queenGO.transform.GetChild(0).gameObject.SetActive(true) ;
																									queenGO.transform.GetChild(1).gameObject.SetActive(true) ;
																									queenGO.GetComponent<QueenCoinDragScript>().enabled = true;
																									queenGO.GetComponent<Rigidbody>().useGravity = false;
																									queenGO.GetComponent<MeshCollider>().isTrigger = true;
																									queenGO.GetComponent<Rigidbody>().isKinematic = true;
																									queenGO.transform.localRotation = coinRotationValue;
																									isQueenRequireBlackCoin = false;
																									isQueenRequireCommonCoin = false;
																								}
																							}

																							// Mirror of player 1's setup for player 2, using
																							// player2InitialPos, the back aim direction and
																							// player 2's ready button.
																							if((playerTurn == 1) && (isCarromGameStarted==true) && !isBoardWin)
																							{
																								readyToStrikeText_player1.SetActive(false);

																								raystiker.direction = Vector3.back;
                                        raystiker.strikedone = false;

																								player1.GetComponent<MeshCollider>().isTrigger = true;
																								player1.GetComponent<Rigidbody>().useGravity = false;

																								player2LastScore = player2PockettedScore;
																								player1.GetComponent<Rigidbody>().isKinematic = true;
																								isNewTurnStarted = true;
																								isStrikerAlignment = true;
																								isReadyToStrike = false;
																								readyToStrikePlayer_1.SetActive(false);
																								readyToStrikePlayer_2.SetActive(true);
                                        slider1.SetActive(false);
                                        slider2.SetActive(false);
                                        shoot1.SetActive(false);
                                        shoot2.SetActive(false);

																								player1.GetComponent<Rigidbody>().isKinematic = true;
																								currentPlayerName = "player2";

																								if(playerDirection == 1)
																								{
																									player1Camera.SetActive(false);
																									player2Camera.SetActive (true);
																								}
																								else
																								{
																									player1Camera.SetActive(true);
																									player2Camera.SetActive (false);
																								}
																								transform.position = player2InitialPos;


																								// An uncovered queen of player 1's is reset when the
																								// turn passes to player 2; the two blocks run
																								// together whenever isQueenRequireWhiteCoin is true.
																								if(player1PockettedScore == player1PreviousScore && isQueenRequireWhiteCoin == true)
																								{
																									whiteQueen = false;
																									queenBelong = null;
																									whoGotQueen = "none";
																									queenGO.transform.position = queenStartPos;
																									isQueenBeingPlaced = true;
																									queenGO.transform.GetChild(0).gameObject.SetActive(true) ;
																									queenGO.transform.GetChild(1).gameObject.SetActive(true) ;
																									queenGO.GetComponent<QueenCoinDragScript>().enabled = true;
																									queenGO.GetComponent<Rigidbody>().useGravity = false;
																									queenGO.GetComponent<MeshCollider>().isTrigger = true;
																									queenGO.GetComponent<Rigidbody>().isKinematic = true;
																									queenGO.transform.localRotation = coinRotationValue;
																									isQueenRequireWhiteCoin = false;
																									isQueenRequireCommonCoin = false;
																								}
																								if(player1PockettedScore != player1PreviousScore && isQueenRequireWhiteCoin == true)
																								{
																									whiteQueen = false;
																									queenBelong = null;
																									whoGotQueen = "none";
																									queenGO.transform.position = queenStartPos;
																									isQueenBeingPlaced = true;
																									queenGO.transform.GetChild(0).gameObject.SetActive(true) ;
																									queenGO.transform.GetChild(1).gameObject.SetActive(true) ;
																									queenGO.GetComponent<QueenCoinDragScript>().enabled = true;
																									queenGO.GetComponent<Rigidbody>().useGravity = false;
																									queenGO.GetComponent<MeshCollider>().isTrigger = true;
																									queenGO.GetComponent<Rigidbody>().isKinematic = true;
																									queenGO.transform.localRotation = coinRotationValue;
																									isQueenRequireWhiteCoin = false;
																									isQueenRequireCommonCoin = false;
																								}
																							}
																							// Resets the per-shot tallies and the log only after
																							// a turn has been chosen, so the next shot starts
																							// with an empty list.
																							whiteCoinsInTurn = 0 ;
																							blackCoinsInTurn = 0 ;
																							coinsPockettedList.Clear();
																						}
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}

	}
}
