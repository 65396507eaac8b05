/*
 * A controllable human with health. The first one to wake becomes Singleton, the player. Alive
 * holds only while Health is above zero, so exactly 0 counts as dead. Restore places it at a spot
 * with full health, while SecondaryLoad only moves it.
 */
using UnityEngine;

namespace MelsaVex.VRSystem
{
    public class HumanType : ActorType
    {
        // the player's human
        static public HumanType Singleton = null;
        //--------------------------
        public float Health = MainDefines.MAX_HEALTH;

        public ActorTypeGeneratorPoint LinkedActorTypeGeneratorPoint = null;

        public bool Alive { get { return Health > 0; } }

        //------------------------------------------------------------------
        void Awake()
        {
            // the player is in the scene from the start: the NPC copies wake later, when ActorHandler frees them
            if (!Singleton) Singleton = this;
        }
        //------------------------------------------------------------------
        public bool CheckIfThereIsAvailableWeapon() { return System.Array.IndexOf(SavegamesHandler.Singleton.parameters.listOfItemsToUnlock, 1) >= 0; }
        //------------------------------------------------------------------
        public void SecondaryLoad(Vector3 position) { transform.position = position; }
        //-
        public void Restore(Vector3 position)
        {
            transform.position = position;
            Health = MainDefines.MAX_HEALTH;
        }
    }
}
