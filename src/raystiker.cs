/*
 * Applies the saved board and striker skins, prepares the aim line's LineRenderer, and tracks the
 * control style stored in PlayerPrefs under "UIType". Until strikedone is set, Update casts a ray
 * from this object toward director and stores that direction in shootdirection for other scripts.
 * It also draws a line from here to dummystriker, shown only in swipe style. controlbutton
 * switches between "Buttonstyle" and "swipe" and swaps the button sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class raystiker : MonoBehaviour
{
    public static Vector3 direction;
    /// <summary>
    /// Holds director's position minus this object's position, unnormalised, so its length is the
    /// distance between them.
    /// </summary>
    public static Vector3 shootdirection;
    public static bool strikedone;
    public GameObject LR2;
    public GameObject LR1;
    public GameObject director;
    public GameObject lr3;
    public GameObject dummystriker;
    public GameObject cntrlbtn;
    public Material mat;
    public Material mat0;
    public Sprite[] cntrlbtnsprite;
    public Material strikermaterial;
    public Material boardmaterial;
    public Texture[] strikers;
    public Texture[] boardstex;
    /// <summary>
    /// Finds the first raystiker in the scene on first access and caches it in maininstance.
    /// </summary>
    public static raystiker Instance
    {
        get
        {
            if (maininstance == null)
            {
                maininstance = FindObjectOfType<raystiker>();
            }
            return maininstance;
        }
    }
    private static raystiker maininstance;

    void Awake()
    {
        // Applies the board texture whose "Selected2_" key holds "selected"; if several match, the
        // highest index wins, and if none do, the material keeps its current texture.
        for (int i = 0; i < boardstex.Length; i++)
        {
            if (PlayerPrefs.GetString("Selected2_" + i.ToString()) == "selected")
            {
                boardmaterial.mainTexture = boardstex[i];
            }
        }
        // Applies the striker texture the same way, using keys "Selected" plus the index.
        for (int i = 0; i < strikers.Length; i++)
        {
            if (PlayerPrefs.GetString("Selected" + i.ToString()) == "selected")
            {
                strikermaterial.mainTexture = strikers[i];
            }
        }
        // Button style until a player picks a style; the pick is kept across loads.
        if (PlayerPrefs.GetString("UIType") == "")
        {
            PlayerPrefs.SetString("UIType", "Buttonstyle");
        }
        // Both branches add the LineRenderer with the same width and material because Update
        // writes to it in either style; only swipe shows it and sets sprite 1.
        if (PlayerPrefs.GetString("UIType") == "swipe")
        {
            cntrlbtn.GetComponent<Image>().sprite = cntrlbtnsprite[1];
            lr3.SetActive(true);
            lr3.AddComponent<LineRenderer>();
            lr3.GetComponent<LineRenderer>().startWidth = 0.35f;
            lr3.GetComponent<LineRenderer>().material = mat;
        }
        else
        {
            lr3.AddComponent<LineRenderer>();
            lr3.GetComponent<LineRenderer>().startWidth = 0.35f;
            lr3.GetComponent<LineRenderer>().material = mat;

            lr3.SetActive(false);
        }
    }
    public void controlbutton()
    {
        // Any stored value other than these two is left unchanged.
        if (PlayerPrefs.GetString("UIType") == "Buttonstyle")
        {
            PlayerPrefs.SetString("UIType", "swipe");
            cntrlbtn.GetComponent<Image>().sprite = cntrlbtnsprite[1];
        }
        else if (PlayerPrefs.GetString("UIType") == "swipe")
        {
            PlayerPrefs.SetString("UIType", "Buttonstyle");
            cntrlbtn.GetComponent<Image>().sprite = cntrlbtnsprite[0];
        }

    }
    void Update()
    {
        if (!strikedone)
        {
            RaycastHit hit;
            Vector3 direction = director.transform.position - transform.position;
            // The line and shootdirection change only when the ray hits something; on a miss they
            // keep their previous values.
            if (Physics.Raycast(transform.position, direction, out hit))
            {
                Debug.DrawLine(transform.position, hit.point, Color.green);
                lr3.GetComponent<LineRenderer>().SetPosition(0, transform.position);
                // The line ends at dummystriker, not at the ray's hit point.
                lr3.GetComponent<LineRenderer>().SetPosition(1, dummystriker.transform.position);
                if (PlayerPrefs.GetString("UIType") == "swipe")
                {
                    lr3.SetActive(true);
                }
                else
                {
                    lr3.SetActive(false);
                }
                shootdirection = direction;
            }
        }
    }
}
