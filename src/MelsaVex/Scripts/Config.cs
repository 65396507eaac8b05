/*
 * Game-wide switches and fixed values: VR and advertising flags that can be set at run time, the
 * gaze time for VR buttons, and two other fixed numbers.
 */
namespace MelsaVex.VRSystem
{
    public class GeneralConfig
    {
        /// <summary>
        /// GameScene.Build reads this flag, so it must be set before the scene is built; Program
        /// sets it from --vr.
        /// </summary>
        static public bool VR_ENABLED = false;
        //--------------------------
        // seconds that the gaze must rest on a VR button to press it
        public const float TIME_FOR_VR_ACTIONS = 2.0f;
    }
    //------------------------------------------------------------------
    public class PerformanceConfig
    {
        public const float AI_HUMAN_SHOWING_DISTANCE = 30.0f;
    }
    //------------------------------------------------------------------
    public class AdvertisingConfig
    {
        static public bool ADVERTISING_ENABLED = false;
        //--------------------------
        public const float TIME_PERIOD_TO_SHOW_ADVERTISING = 120.0f;
    }
}
