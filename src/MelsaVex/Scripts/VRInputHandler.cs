/*
 * Turns gaze into button presses for VR. Each frame HandleAllPressed finds an active Button whose
 * rectangle holds the cursor and adds time while the same button stays gazed. Once the time
 * reaches the limit, it reports a press for that one frame, which GetButtonPressedByName reads, so
 * HandleAllPressed must run first in a frame.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MelsaVex.VRSystem
{
    // VR buttons are pressed by gaze: the cursor rests on a button for GeneralConfig.TIME_FOR_VR_ACTIONS
    public class VRInputHandler
    {
        static private string gazedButtonName = string.Empty;
        static private float gazeCounter = 0;
        static private string pressedButtonName = string.Empty;

        //------------------------------------------------------------------
        static public void HandleAllPressed(Transform cursor)
        {
            // The press is cleared first, so it lasts only the frame in which it fires.
            pressedButtonName = string.Empty;

            Button gazedButton = null;
            foreach (Button button in Object.FindObjectsOfType<Button>())
            {
                RectTransform rect = button.GetComponent<RectTransform>();
                // Where rectangles overlap, a later button in the search overwrites an earlier
                // one. A button of zero size is hit only when the cursor is exactly at its centre.
                if (Mathf.Abs(cursor.position.x - rect.position.x) <= rect.sizeDelta.x / 2 && Mathf.Abs(cursor.position.y - rect.position.y) <= rect.sizeDelta.y / 2) gazedButton = button;
            }

            if (!gazedButton)
            {
                gazedButtonName = string.Empty;
                gazeCounter = 0;
                return;
            }

            // Moving to another button restarts the count from zero.
            if (gazedButton.name != gazedButtonName)
            {
                gazedButtonName = gazedButton.name;
                gazeCounter = 0;
            }

            gazeCounter += Time.deltaTime;
            GuiHandler.Singleton.NoticeSomethingInteresting(gazeCounter, gazedButtonName);

            if (gazeCounter >= GeneralConfig.TIME_FOR_VR_ACTIONS)
            {
                pressedButtonName = gazedButtonName;
                // The count is reset after firing, so holding the gaze presses the button again
                // after another 2 seconds.
                gazeCounter = 0;
            }
        }
        //------------------------------------------------------------------
        // pressed in this frame
        static public bool GetButtonPressedByName(string name) { return pressedButtonName == name; }
    }
}
