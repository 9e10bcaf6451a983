using UnityEngine;

/// <summary>
/// The white and black coins' counterpart of QueenCoinScript: pockets the coin for its owner, frees
/// it over a board hole, reports overlaps while it is being placed back, and plays its collision
/// sounds.
/// </summary>
public class CoinScript : MonoBehaviour
{

    // Set by the scene: white coins are player 1's, black coins player 2's.
    public bool isWhite;
    Color coinColor;

    void Start()
    {
        coinColor = gameObject.GetComponent<Renderer>().material.color;
    }

    void OnTriggerEnter(Collider col)
    {
        // Overlaps count only while this coin is being placed, that is while its drag script is on.
        if (col.gameObject.tag == "coins" && GetComponent<CoinDragScript>().enabled)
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
            // The coin goes onto its colour's stack and scores for its owner. It is parked off the
            // board on the owner's side, as the queen is, raised by the height of that stack.
            SoundManager.coinPockettedAudioSource.Play();
            if (isWhite)
            {
                StandardTouchScript.coinsPockettedList.Add("white");
                StandardTouchScript.whiteCoinsStack.Add(gameObject);
                StandardTouchScript.player1PockettedScore++;
                gameObject.transform.position = new Vector3(-2f, 0.3f + StandardTouchScript.whiteHeightIndex, -6.71f * StandardTouchScript.playerDirection);
                StandardTouchScript.whiteHeightIndex += 0.5f;
            }
            else
            {
                StandardTouchScript.coinsPockettedList.Add("black");
                StandardTouchScript.blackCoinsStack.Add(gameObject);
                StandardTouchScript.player2PockettedScore++;
                gameObject.transform.position = new Vector3(-2f, 0.3f + StandardTouchScript.blackHeightIndex, 6.71f * StandardTouchScript.playerDirection);
                StandardTouchScript.blackHeightIndex += 0.5f;
            }

            gameObject.transform.rotation = StandardTouchScript.coinsInitialRotation;
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "boardhole")
        {
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
        }
        if (col.gameObject.tag == "coins" && GetComponent<CoinDragScript>().enabled)
        {
            StandardTouchScript.isCoinTouching_OtherCoins_BoardCircle = false;
            gameObject.GetComponent<Renderer>().material.color = new Color(coinColor.r, coinColor.g, coinColor.b, 1f);
        }
    }

    void OnCollisionEnter(Collision col)
    {
        // The volume comes from the coin's speed, as the striker's collision sounds do.
        if (col.gameObject.tag == "coins")
        {
            SoundManager.coin_coin_AudioSource.volume = (GetComponent<Rigidbody>().velocity.magnitude % 10) / 10.0f;
            SoundManager.coin_coin_AudioSource.Play();
        }
        if (col.gameObject.tag == "border")
        {
            SoundManager.coin_border_AudioSource.volume = ((int)GetComponent<Rigidbody>().velocity.magnitude % 10) / 10.0f;
            SoundManager.coin_border_AudioSource.Play();
        }
    }
}
