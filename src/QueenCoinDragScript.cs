/*
 * Lets the player drag the queen coin across the board with a TouchScript transform gesture and
 * decide whether it may be dropped there. Each drag moves the coin, clamps it to a rectangle at a
 * fixed height, and colours a glow child blue or red. Blue means the coin is within 1.17 units of
 * the board centre and the shared overlap flag is clear; QueenCoinScript's triggers set that flag.
 * The done button commits a valid placement: it hides the helper children, clears the placing
 * flag, hands the coin to physics, and one second later resets its height and rotation and freezes
 * it again.
 */
using System.Collections;
using System.Collections.Generic;
using TouchScript.Gestures;
using UnityEngine;

public class QueenCoinDragScript : MonoBehaviour
{

    /// <summary>
    /// Sprite on child 0; its colour is the validity indicator shown to the player.
    /// </summary>
    SpriteRenderer glowCircle;
    Transform cachedTransform = null;

    /// <summary>
    /// Kept in step with the glow colour and read by coin_DoneButton; it is recomputed on every
    /// drag event and every frame.
    /// </summary>
    bool isCoinPlacementPossible = false;

    void Start()
    {
        glowCircle = transform.GetChild(0).GetComponent<SpriteRenderer>();
        glowCircle.color = Color.blue;

        cachedTransform = transform;
    }


    void OnEnable()
    {
        // Paired with the removal in OnDisable, so disabling this script (as coin_DoneButton does)
        // stops drag handling.
        GetComponent<TransformGesture>().Transformed += OnDrag;
    }

    void OnDisable()
    {
        GetComponent<TransformGesture>().Transformed -= OnDrag;
    }
    void OnDrag(object sender, System.EventArgs e)
    {
        var gesture = sender as TransformGesture;
        // Moves the coin by the gesture's delta first, so the clamp below corrects any overshoot.
        gesture.ApplyTransform(transform);


        // Keeps x in [-2.9, 7.4] and z in [-5, 5] and pins y at 0.2; for example, a drag to (9, 1,
        // 6) ends at (7.4, 0.2, 5).
        float transformValue_x = Mathf.Clamp(cachedTransform.position.x, -2.9f, 7.4f);
        float transformValue_z = Mathf.Clamp(cachedTransform.position.z, -5f, 5f);

        cachedTransform.position = new Vector3(transformValue_x, 0.2f, transformValue_z);

        // Inside the 1.17 radius the coin is valid unless it overlaps another coin; outside it,
        // the coin is red whatever else holds.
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

    /// <summary>
    /// Repeats the check each frame because trigger callbacks can change the overlap flag while the
    /// coin is not being dragged.
    /// </summary>
    void Update()
    {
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
        // The one-second wait leaves gravity and collisions active before the height and rotation
        // are reset and the Y and rotation axes are frozen.
        yield return new WaitForSeconds(1f);

        transform.localPosition = new Vector3(transform.localPosition.x, 2.487f, transform.localPosition.z);
        transform.rotation = StandardTouchScript.coinsInitialRotation;
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
    }


    public void coin_DoneButton()
    {

        SoundManager.buttonAudioSource.Play();

        // Rechecks the shared flag as well as the cached result, because a trigger may have fired
        // after the last evaluation.
        if (isCoinPlacementPossible && !StandardTouchScript.isCoinTouching_OtherCoins_BoardCircle)
        {
            // Started before this component is disabled; disabling a MonoBehaviour does not stop
            // its running coroutines, so the delayed settle still happens.
            StartCoroutine("CoinSettingsRoutine");
            GetComponent<QueenCoinDragScript>().enabled = false;

            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(false);
            StandardTouchScript.isQueenBeingPlaced = false;
            gameObject.GetComponent<Rigidbody>().useGravity = true;
            gameObject.GetComponent<MeshCollider>().isTrigger = false;
            GetComponent<Rigidbody>().isKinematic = false;

        }
    }
}
