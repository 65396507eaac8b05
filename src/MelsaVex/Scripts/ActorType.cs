/*
 * Holds what the camera and HUD read from whatever the player controls: its kind, camera offsets
 * and field of view, the weapon in hand and a focus point. A crosshair can show only while a
 * weapon is held, and with no focus set the actor's own transform is the focus.
 */
using UnityEngine;

namespace MelsaVex.VRSystem
{
    // what the player can control: a human, or a vehicle with another controllable type
    public class ActorType : MonoBehaviour
    {
        public SystemEnums.cControllableType controllableType = SystemEnums.cControllableType.human;

        public Vector3 cameraPositionOffset = Vector3.zero;
        public Vector3 cameraLookAtOffset = Vector3.zero;
        public Vector3 cameraLookAtExtraOffset = Vector3.zero;
        public int cameraFOV = 60;

        public WeaponType weaponInHands = null;
        public Transform mainFocus = null;

        //------------------------------------------------------------------
        public WeaponType GetWeaponInHands() { return weaponInHands; }
        //-
        public bool CrosshairCanBeShowed() { return GetWeaponInHands(); }
        //-
        public Transform GetMainFocus() { return mainFocus ? mainFocus : transform; }
    }
}
