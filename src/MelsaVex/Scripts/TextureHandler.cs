/*
 * Holds the sprites the HUD swaps in, reached through Singleton. Each Awake overwrites Singleton,
 * so the last one to wake is kept.
 */
using UnityEngine;

namespace MelsaVex.VRSystem
{
    public class TextureHandler : MonoBehaviour
    {
        static public TextureHandler Singleton = null;
        //--------------------------
        public Sprite invissibleTexture;
        public Sprite shootWeaponButtonTexture;
        public Sprite strikeButtonTexture;

        //------------------------------------------------------------------
        void Awake()
        {
            Singleton = this;
        }
    }
}
