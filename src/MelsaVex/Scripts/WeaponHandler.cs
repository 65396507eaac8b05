using UnityEngine;

namespace MelsaVex.VRSystem
{
    public class WeaponHandler : MonoBehaviour
    {
        static public WeaponHandler Singleton = null;
        //--------------------------
        // its children are the shop's weapons, in the order of the shop's buttons
        public GameObject weaponContainerPrefab;

        //------------------------------------------------------------------
        void Awake()
        {
            Singleton = this;
        }
    }
}
