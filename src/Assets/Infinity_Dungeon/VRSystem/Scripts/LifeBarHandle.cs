/*
 * Scales the child named "LifeBarFull" along x each frame in proportion to the player's health
 * over MAX_HEALTH. Start records the bar's local position and scale, and SetOriginalParameters can
 * replace them. Update rebuilds position and scale from these stored originals, so the scaling
 * never compounds from one frame to the next.
 */
using UnityEngine;
using UnityEngine.UI;
using MelsaVex.VRSystem;
using UnityStandardAssets.CrossPlatformInput;

namespace MelsaVex.VRSystem
{
    public class LifeBarHandle : MonoBehaviour
    {
        private Transform LifeBarFull;

        private Vector3 LifeBarFullOriginalPosition = Vector3.one;
        private Vector3 LifeBarFullOriginalScale = Vector3.one;
        //--------
        void Start()
        {
            LifeBarFull = SystemFunctions.GetTransformInChildsByName(transform, "LifeBarFull");
            LifeBarFullOriginalPosition = LifeBarFull.transform.localPosition;
            LifeBarFullOriginalScale = LifeBarFull.transform.localScale;
        }
        //-
        public void SetOriginalParameters(Vector3 pos, Vector3 sca)
        {
            LifeBarFullOriginalPosition = pos;
            LifeBarFullOriginalScale = sca;
        }
        //--
        void Update()
        {
            // If Health is half of MAX_HEALTH, the factor is 0.5 and the bar keeps half its
            // original width.
            float factor = HumanType.Singleton.Health / MainDefines.MAX_HEALTH;
            Vector3 factorScale = LifeBarFullOriginalScale;
            factorScale.x *= factor;

            LifeBarFull.transform.localPosition = LifeBarFullOriginalPosition;
            LifeBarFull.transform.localScale = factorScale;
        }
    }
}
