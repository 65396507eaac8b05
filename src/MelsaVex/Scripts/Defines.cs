/*
 * Shared state flags and fixed values: which menu is open, the kinds of controllable actor, a
 * far-off parking position, maximum health and camera turn speeds. WE_ARE_ON_GENERAL_LOCK folds
 * the menu flags into one test.
 */
using UnityEngine;

namespace MelsaVex.VRSystem
{
    public class SystemDefines
    {
        static public bool WE_ARE_ON_SHOPPING = false;
        static public bool WE_ARE_ON_SELECTING_WEAPON = false;
        /// <summary>
        /// This starts true, so the VR game begins locked until something clears it.
        /// </summary>
        static public bool WE_ARE_ON_VR_MENU = true;
        //--------------------------
        static public bool WE_ARE_ON_GENERAL_LOCK
        {
            // The lock is true while shopping or selecting a weapon. The VR menu counts only with
            // VR on, so in the non-VR game the initial true WE_ARE_ON_VR_MENU locks nothing.
            get { return WE_ARE_ON_SHOPPING || WE_ARE_ON_SELECTING_WEAPON || (GeneralConfig.VR_ENABLED && WE_ARE_ON_VR_MENU); }
        }
    }
    //------------------------------------------------------------------
    public class SystemEnums
    {
        public enum cControllableType { human, landDrivable, airDrivable, seaDrivable }
    }
    //------------------------------------------------------------------
    public class GeneralDefines
    {
        static public readonly Vector3 HIDDEN_POSITION = new Vector3(-10000, -10000, -10000);
    }
    //------------------------------------------------------------------
    public class MainDefines
    {
        public const float MAX_HEALTH = 100.0f;
        public const bool INSTANT_DESCRIPTIONS = false;
        public const bool BLOOD_ENABLED = true;
        //--------------------------
        public const float CAMERA_ROTATION_SPEED_ARMED = 20.0f;
        public const float CAMERA_ROTATION_SPEED_NORMAL = 9.0f;
    }
}
