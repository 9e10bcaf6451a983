/*
 * Confirms a coin's placement from an object under the coin, following the same steps as
 * CoinDragScript.coin_DoneButton, so every component it changes belongs to the parent. Its delayed
 * settle sets the parent's height and freezes it but leaves its rotation alone. It logs either the
 * updated name list or a refusal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinUIScript : MonoBehaviour
{
    IEnumerator CoinSettingsRoutine()
    {
        // After one second of physics, the parent is set to height 2.487 and constrained to
        // horizontal movement with no rotation.
        yield return new WaitForSeconds(1f);
        transform.parent.gameObject.transform.localPosition = new Vector3(transform.parent.gameObject.transform.localPosition.x, 2.487f, transform.parent.gameObject.transform.localPosition.z);
        transform.parent.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
    }

    public void coin_DoneButton()
    {
        SoundManager.buttonAudioSource.Play();
        // Reads the placement flag of the coin's own drag script.
        if (transform.parent.GetComponent<CoinDragScript>().isCoinPlacementPossible && !StandardTouchScript.isCoinTouching_OtherCoins_BoardCircle)
        {
            StandardTouchScript.numberOfCoinsToBePlaced--;
            // Started by name on this component rather than on the coin's drag script.
            StartCoroutine("CoinSettingsRoutine");
            transform.parent.GetComponent<CoinDragScript>().enabled = false;
            transform.parent.GetChild(0).gameObject.SetActive(false);
            transform.parent.GetChild(1).gameObject.SetActive(false);
            if (StandardTouchScript.numberOfCoinsToBePlaced <= 0)
            {
                StandardTouchScript.isCoinBeingPlaced = false;
                StandardTouchScript.numberOfCoinsToBePlaced = 0;
                StandardTouchScript.coinPlacementName = "none";
            }

            transform.parent.gameObject.GetComponent<MeshCollider>().isTrigger = false;
            transform.parent.gameObject.GetComponent<Rigidbody>().useGravity = true;
            transform.parent.GetComponent<Rigidbody>().isKinematic = false;

            // Blanks this coin's name in the shared list; after the reset above, this acts on
            // "none".
            StandardTouchScript.coinPlacementName = StandardTouchScript.coinPlacementName.Replace(transform.parent.gameObject.name, " ");
            Debug.Log(StandardTouchScript.coinPlacementName + ": Coin Placed Name");
        }

        else
        {
            Debug.Log("Unable to place coin anywhere on the board...");
        }
    }
}
