/*
 * Central per-scene handler: on waking it becomes Singleton and loads the save and advertising
 * handlers if they are absent. Each frame it points the camera at the main actor and runs the
 * advertising handler's update.
 */
using UnityEngine;

namespace MelsaVex.VRSystem
{
    public class TotalHandler : MonoBehaviour
    {
        static public TotalHandler Singleton = null;
        //--------------------------
        // the actor the player controls
        public ActorType MainActor;

        //------------------------------------------------------------------
        void Awake()
        {
            Singleton = this;

            SavegamesHandler.LoadIfNotExists();
            AdversitingHandler.LoadIfNotExists();
        }
        //------------------------------------------------------------------
        // a vehicle can always be left
        public bool GetEnterOrExitVehicleButtonButtonPosible() { return MainActor.controllableType != SystemEnums.cControllableType.human; }
        //------------------------------------------------------------------
        void Update()
        {
            // The target is set every frame, so a new MainActor becomes the camera's target on the
            // next update; this is skipped while there is no camera handler.
            if (CameraHandler.Singleton) CameraHandler.Singleton.CameraTarget = MainActor.transform;

            AdversitingHandler.Singleton.Update();
        }
    }
}
