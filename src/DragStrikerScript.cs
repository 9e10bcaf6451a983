/*
 * Turns a touch drag on a handle object into a shot of the striker. A press is recorded only while
 * strikerGO is at rest. Release measures the drag from press to release into the static
 * strikerDirection and force, resets the handle, and in swipe mode fires at once through
 * StrikerMomentum. That method either sets the striker's velocity or, for a drag too short, sends
 * the game back to striker alignment through StandardTouchScript's shared flags.
 */
using UnityEngine;
using TouchScript.Gestures;
public class DragStrikerScript : MonoBehaviour
{
    /// <summary>
    /// Static, so the last drag's direction and force are shared by every instance and readable
    /// from other classes.
    /// </summary>
    public static Vector3 strikerDirection;
	Vector3 sourcePos, destinationPos;
	bool isPressTaken;
	public static float force;
	public GameObject strikerGO, lr3, readyToStrikePlayer_1, readyToStrikePlayer_2;
    private float strikerSpeed = 10f;

    // Start is called before the first frame update

    void Start()
    {
        
    }

    void OnEnable()
    {
        GetComponent<TransformGesture>().Transformed += OnDrag;
        GetComponent<PressGesture>().Pressed += OnPressed;
        GetComponent<ReleaseGesture>().Released += OnReleased;
    }

    void OnDisable()
    {
        GetComponent<TransformGesture>().Transformed -= OnDrag;
        GetComponent<PressGesture>().Pressed -= OnPressed;
        GetComponent<ReleaseGesture>().Released -= OnReleased;
    }

    void OnDrag(object sender, System.EventArgs e)
    {
        // In swipe mode, lr3 is shown during the drag and hidden once a shot fires.
        if (PlayerPrefs.GetString("UIType") == "swipe")
        {
            lr3.SetActive(true);
        }
        TransformGesture gesture = sender as TransformGesture;
        // Moves this handle, not strikerGO; the striker moves only through the velocity set in
        // StrikerMomentum.
        gesture.ApplyTransform(gameObject.transform);
    }

    void OnPressed(object sender, System.EventArgs e)
    {
        // A press is taken only while the striker is at rest; releasing one that was not taken
        // fires nothing.
        if (strikerGO.GetComponent<Rigidbody>().velocity == Vector3.zero)
        {
            PressGesture gesture = sender as PressGesture;
            sourcePos = gesture.transform.position;
            isPressTaken = true;
            if (PlayerPrefs.GetString("UIType") == "swipe")
            {
                lr3.SetActive(true);
            }
        }
        
    }

    void OnReleased(object sender, System.EventArgs e)
    {
        ReleaseGesture gesture = sender as ReleaseGesture;

        destinationPos = gesture.transform.position;

        // Recomputed on every release, even one whose press was not taken; in that case sourcePos
        // still holds the previous press's position.
        strikerDirection = destinationPos - sourcePos;
        // Distance is capped at 5; for example, a press at (0,0,0) and a release at (3,0,4) give
        // force 5 and direction (3,0,4).
        force = Vector3.Distance(sourcePos, destinationPos);
        if (force >= 5f)
        {
            force = 5f;
        }
        // Only swipe mode fires on release, and only for a press that was taken; other modes
        // must call StrikerMomentum themselves.
        if (isPressTaken && PlayerPrefs.GetString("UIType") == "swipe")
        {
            StrikerMomentum();
        }
        isPressTaken = false;

        // Snaps the handle back so the next drag starts from the same local spot.
        transform.localPosition = new Vector3(0f, 0f, 0.1f);

    }

    public void StrikerMomentum()
    {
        // A force under 0.3 counts as no shot. Otherwise speed is force times 5 along the
        // horizontal unit direction, so the example's force 5 gives speed 25 along (0.6, 0, 0.8).
        if (force >= 0.3f)
        {
            strikerGO.GetComponent<Rigidbody>().velocity = new Vector3(strikerDirection.normalized.x , 0f, strikerDirection.normalized.z) * force * 5f;
            lr3.SetActive(false);
        }

        else
        {
            // Returns to alignment and shows the ready marker of the player whose turn it is:
            // playerTurn 0 shows player 1's, any other value shows player 2's.
            StandardTouchScript.isStrikerAlignment = true;
            StandardTouchScript.isReadyToStrike = false;
            if (StandardTouchScript.playerTurn == 0)
            {
                readyToStrikePlayer_1.SetActive(true);
                readyToStrikePlayer_2.SetActive(false);
            }
            else
            {
                readyToStrikePlayer_1.SetActive(false);
                readyToStrikePlayer_2.SetActive(true);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
