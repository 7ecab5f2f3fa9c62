/*
 * Returns to the main menu once any touch registers a tap; the load is requested once for each
 * tapping touch in that frame.
 */
using UnityEngine;

public class TapScreenForMenu : MonoBehaviour {

    void Update()
    {
        if(Input.touchCount > 0)
        {
            foreach (Touch touch in Input.touches)
            {
                if(touch.tapCount > 0)
                {
                    Application.LoadLevel("MainMenu");
                }
            }
            
        }
    }
}
