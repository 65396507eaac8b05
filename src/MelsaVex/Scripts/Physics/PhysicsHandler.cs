/*
 * Holds two shared physic materials behind a static Singleton that Awake points at this instance;
 * if there are several instances, the last one to wake wins.
 */
using UnityEngine;

namespace MelsaVex.VRSystem
{
    public class PhysicsHandler : MonoBehaviour
    {
        static public PhysicsHandler Singleton = null;
        //--------------------------
        public PhysicMaterial FrictionLessPhyMaterial;
        public PhysicMaterial MetalPhyMaterial;

        //------------------------------------------------------------------
        void Awake()
        {
            Singleton = this;
        }
    }
}
