using UnityEngine;

public class ButtonScript : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Bound to the quit button; Application.Quit has no effect inside the editor.
    /// </summary>
    public void exitButton(){
        Application.Quit();
        
    }
}
