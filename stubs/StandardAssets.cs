// Stand-in for Unity's Standard Assets: cross-platform input (the buttons the host presses) and
// the blur effect of ImageEffects, a renderer effect of which the scripts touch only `enabled`.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    static public class CrossPlatformInputManager
    {
        static HashSet<string> pressed = new HashSet<string>();

        // the host presses a button for the next frame
        static public void SetButtonDown(string name) { pressed.Add(name); }

        static public bool GetButtonDown(string name) { return pressed.Contains(name); }

        static internal void EndFrame() { pressed.Clear(); }
    }
}

namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : MonoBehaviour
    {
    }
}
