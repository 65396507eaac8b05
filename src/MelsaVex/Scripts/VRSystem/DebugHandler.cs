/*
 * Shows a frame-rate counter and, when showSpecialDebug is on, six static debug strings that any
 * code can assign, all drawn with immediate-mode GUI. Update measures frames over each
 * m_refreshTime window, and OnGUI draws the last result.
 */
using UnityEngine;

namespace MelsaVex.VRSystem
{
    public class DebugHandler : MonoBehaviour
    {
        public static string DEBUG_1 = string.Empty;
        public static string DEBUG_2 = string.Empty;
        public static string DEBUG_3 = string.Empty;
        public static string DEBUG_4 = string.Empty;
        public static string DEBUG_5 = string.Empty;
        public static string DEBUG_6 = string.Empty;

        public bool showSpecialDebug = false;

        public float m_refreshTime = 0.5f;

        private int m_frameCounter = 0;
        private float m_timeCounter = 0.0f;
        private float m_lastFramerate = 0.0f;

        GUIStyle style;

        void Start()
        {
            style = new GUIStyle();
            style.normal.textColor = Color.black;
        }

        void OnGUI()
        {
            float positionXLabel = 512.0f;
            // Font size is 8% of screen height in integer math, so a 1080-pixel screen gives 86.
            // In VR mode it is 2.25%, so 1080 gives 24.
            style.fontSize = (4 * Screen.height * 2) / 100;

            if (GeneralConfig.VR_ENABLED == true)
            {
                float f = 1.5f;
                positionXLabel = 130.0f;
                style.fontSize = (int)(f * Screen.height * f / 100.0f);
            }

            float initialHeight = 90.0f;
            GUI.Label(new Rect(positionXLabel, initialHeight, 200.0f, 200.0f), string.Format("{0}", (int)m_lastFramerate), style);
            if (showSpecialDebug == true)
            {
                // Debug lines start 90 below the frame-rate label and are spaced 30 apart.
                GUI.Label(new Rect(positionXLabel, initialHeight + 90.0f, 200.0f, 200.0f), "D1: " + DEBUG_1, style);
                GUI.Label(new Rect(positionXLabel, initialHeight + 120.0f, 200.0f, 200.0f), "D2: " + DEBUG_2, style);
                GUI.Label(new Rect(positionXLabel, initialHeight + 150.0f, 200.0f, 200.0f), "D3: " + DEBUG_3, style);
                GUI.Label(new Rect(positionXLabel, initialHeight + 180.0f, 200.0f, 200.0f), "D4: " + DEBUG_4, style);
                GUI.Label(new Rect(positionXLabel, initialHeight + 210.0f, 200.0f, 200.0f), "D5: " + DEBUG_5, style);
                GUI.Label(new Rect(positionXLabel, initialHeight + 240.0f, 200.0f, 200.0f), "D6: " + DEBUG_6, style);
            }
        }

        void Update()
        {
            // Frames and time accumulate until m_refreshTime is reached. The frame that computes
            // the rate is not itself counted. Example: 30 frames over 0.5 seconds gives 60. The
            // label reads 0 until the first window completes.
            if (m_timeCounter < m_refreshTime)
            {
                m_timeCounter += Time.deltaTime;
                m_frameCounter++;
            }
            else
            {
                m_lastFramerate = m_frameCounter / m_timeCounter;
                m_frameCounter = 0;
                m_timeCounter = 0.0f;
            }
        }
    }
}
