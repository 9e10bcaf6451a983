/*
 * Handles the queen coin's trigger contacts. While the queen is being placed, touching any "coins"
 * collider sets the shared overlap flag and fades the coin to 40% alpha, and leaving one restores
 * full alpha and clears the flag. A "boardhole" trigger lifts all rigidbody constraints while the
 * coin is inside it. A "hole" records the pocketing for the player whose turn it is, raises the
 * cover requirement flags, and parks the coin kinematic beside the board.
 */
using UnityEngine;

public class QueenCoinScript : MonoBehaviour
{

    public QueenCoinDragScript coin_drag_script;
    /// <summary>
    /// Material colour captured at Start, so the alpha fade can be undone with the original RGB.
    /// </summary>
    Color coinColor;

    // Use this for initialization
    void Start()
    {
        coinColor = gameObject.GetComponent<Renderer>().material.color;

        // Dragging stays off from the start; this script never turns it back on.
        coin_drag_script.enabled = false;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "coins" && StandardTouchScript.isQueenBeingPlaced)
        {
            StandardTouchScript.isCoinTouching_OtherCoins_BoardCircle = true;
            gameObject.GetComponent<Renderer>().material.color = new Color(coinColor.r, coinColor.g, coinColor.b, 0.4f);
        }

        if (col.gameObject.tag == "boardhole")
        {
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        }
        if (col.gameObject.tag == "hole")
        {
            // When playerTurn is 1, the coin counts as blackQueen and queenBelong becomes
            // "player2"; every other value takes the white branch with "player1".
            if (StandardTouchScript.playerTurn == 1)
            {
                StandardTouchScript.blackQueen = true;

                StandardTouchScript.coinsPockettedList.Add("red");
                StandardTouchScript.queenBelong = "player2";
                StandardTouchScript.isQueenRequireBlackCoin = true;
                StandardTouchScript.isQueenRequireCommonCoin = true;
                // z is 6.71 times playerDirection; with a direction of 1 this gives 6.71, while
                // the other branch gives -6.71, on the opposite edge.
                gameObject.transform.position = new Vector3(-2f, 0.3f, 6.71f * StandardTouchScript.playerDirection);

                gameObject.transform.rotation = StandardTouchScript.coinsInitialRotation;
                // Made kinematic so the parked coin stops responding to physics.
                gameObject.GetComponent<Rigidbody>().isKinematic = true;
            }
            else
            {
                StandardTouchScript.whiteQueen = true;
                StandardTouchScript.coinsPockettedList.Add("red");
                StandardTouchScript.queenBelong = "player1";


                StandardTouchScript.isQueenRequireWhiteCoin = true;
                StandardTouchScript.isQueenRequireCommonCoin = true;
                gameObject.transform.position = new Vector3(-2f, 0.3f, -6.71f * StandardTouchScript.playerDirection);

                gameObject.transform.rotation = StandardTouchScript.coinsInitialRotation;
                gameObject.GetComponent<Rigidbody>().isKinematic = true;
            }

            StandardTouchScript.isQueenPocketted = true;
            StandardTouchScript.isNewTurnStarted = false;
        }
    }

    /// <summary>
    /// While the coin keeps overlapping, this sets the flag again on every physics step.
    /// </summary>
    void OnTriggerStay(Collider col)
    {
        if (col.gameObject.tag == "coins" && StandardTouchScript.isQueenBeingPlaced)
        {
            StandardTouchScript.isCoinTouching_OtherCoins_BoardCircle = true;
            gameObject.GetComponent<Renderer>().material.color = new Color(coinColor.r, coinColor.g, coinColor.b, 0.4f);
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "boardhole")
        {
            // Passing the hole without falling in puts the freeze back.
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
        }

        if (col.gameObject.tag == "coins" && StandardTouchScript.isQueenBeingPlaced)
        {
            // A single exit clears the flag even if another coin still overlaps; OnTriggerStay
            // sets it again on the next step.
            StandardTouchScript.isCoinTouching_OtherCoins_BoardCircle = false;
            gameObject.GetComponent<Renderer>().material.color = new Color(coinColor.r, coinColor.g, coinColor.b, 1f);
        }
    }
}
