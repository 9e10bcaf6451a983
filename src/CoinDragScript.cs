/*
 * Lets a player drag a coin across the board by touch and confirm where it lands. While enabled,
 * each TransformGesture event moves and clamps the coin. Every frame, Update tints the glow child
 * blue or red and sets isCoinPlacementPossible from the coin's distance to
 * StandardTouchScript.carromCentre and that class's shared touching flag. coin_DoneButton reads
 * the flag and hands the coin to physics. It then updates the shared placement count and name list
 * and disables this script, so the glow and the flag stop updating.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TouchScript.Gestures;
public class CoinDragScript : MonoBehaviour
{
    /// <summary>
    /// Renderer of child 0; its colour mirrors isCoinPlacementPossible.
    /// </summary>
    private SpriteRenderer glowCircle;
    private Transform cachedTransform;
    public bool isCoinPlacementPossible = false;

    // Start is called before the first frame update
    void Start()
    {
        // Expects child 0 to carry a SpriteRenderer; children 0 and 1 are hidden again once the
        // coin is placed.
        glowCircle = transform.GetChild(0).GetComponent<SpriteRenderer>();
        glowCircle.color = Color.blue;
        cachedTransform = transform;
    }

    void OnEnable()
    {
        // Subscribed here and removed in OnDisable, so disabling the script in coin_DoneButton
        // also stops dragging.
        GetComponent<TransformGesture>().Transformed += OnDrag;
    }

    void OnDisable()
    {
        GetComponent<TransformGesture>().Transformed -= OnDrag;
    }

    void OnDrag(object sender, System.EventArgs e)
    {
        TransformGesture gesture = sender as TransformGesture;

        gesture.ApplyTransform(transform);

        // Keeps the coin inside x -2.9 to 7.4 and z -5 to 5 and pins its height at 0.2; for
        // example, a drag to (8, 1, 6) ends at (7.4, 0.2, 5).
        float newX = Mathf.Clamp(cachedTransform.position.x, -2.9f, 7.4f);
        float newZ = Mathf.Clamp(cachedTransform.position.z, -5f, 5f);
        cachedTransform.position = new Vector3(newX, 0.2f, newZ);
        // Blue only within 1.17 units of the centre and not touching; outside that radius the glow
        // is red whatever the touching flag says.
        if (Vector3.Distance(transform.localPosition, StandardTouchScript.carromCentre) < 1.17f)
        {
            if (StandardTouchScript.isCoinTouching_OtherCoins_BoardCircle)
            {
                glowCircle.color = Color.red;
                isCoinPlacementPossible = false;
            }

            else
            {
                glowCircle.color = Color.blue;
                isCoinPlacementPossible = true;
            }
        }

        else
        {
            glowCircle.color = Color.red;
            isCoinPlacementPossible = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Same test as OnDrag, repeated each frame so the tint follows changes of the shared
        // touching flag while the coin is not being dragged.
        if (Vector3.Distance(transform.localPosition, StandardTouchScript.carromCentre) < 1.17f)
        {
            if (StandardTouchScript.isCoinTouching_OtherCoins_BoardCircle)
            {
                glowCircle.color = Color.red;
                isCoinPlacementPossible = false;
            }

            else
            {
                glowCircle.color = Color.blue;
                isCoinPlacementPossible = true;
            }
        }

        else
        {
            glowCircle.color = Color.red;
            isCoinPlacementPossible = false;
        }
    }


    IEnumerator CoinSettingsRoutine()
    {
        // The one-second wait lets physics, enabled in coin_DoneButton, act before the coin is set
        // to height 2.487, given the stored initial rotation and frozen to move only in the
        // horizontal plane.
        yield return new WaitForSeconds(1f);
        transform.localPosition = new Vector3(transform.localPosition.x, 2.487f, transform.localPosition.z);
        transform.rotation = StandardTouchScript.coinsInitialRotation;
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
    }

    public void coin_DoneButton()
    {
        SoundManager.buttonAudioSource.Play();

        // The touching flag is checked again here, so a press in a frame where it changed since
        // the last Update is still refused.
        if (isCoinPlacementPossible && !StandardTouchScript.isCoinTouching_OtherCoins_BoardCircle)
        {
            StandardTouchScript.numberOfCoinsToBePlaced--;
            // Started by name, so the string must match the method; disabling this component on
            // the next line does not stop the running coroutine.
            StartCoroutine("CoinSettingsRoutine");
            GetComponent<CoinDragScript>().enabled = false;
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(false);
            if (StandardTouchScript.numberOfCoinsToBePlaced <= 0)
            {
                // Reset to zero so the count cannot stay below zero.
                StandardTouchScript.isCoinBeingPlaced = false;
                StandardTouchScript.numberOfCoinsToBePlaced = 0;
                StandardTouchScript.coinPlacementName = "none";
            }

            gameObject.GetComponent<Rigidbody>().useGravity = true;
            gameObject.GetComponent<MeshCollider>().isTrigger = false;
            GetComponent<Rigidbody>().isKinematic = false;

            // Runs after the reset above, so for the last coin it works on "none"; otherwise, for
            // example, "Coin1,Coin2" with this coin named Coin1 becomes " ,Coin2".
            StandardTouchScript.coinPlacementName = StandardTouchScript.coinPlacementName.Replace(gameObject.name, " ");
        }

        else
        {

        }
    }
}
