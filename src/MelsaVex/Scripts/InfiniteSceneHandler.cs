/*
 * Measures how far the main actor has moved across the ground since the scene started. Start
 * records the actor's position, so TotalHandler.Singleton and its MainActor must be set by then.
 */
using UnityEngine;

namespace MelsaVex.VRSystem
{
    public class InfiniteSceneHandler : MonoBehaviour
    {
        static public InfiniteSceneHandler Singleton = null;
        //--------------------------
        private Vector3 startPosition = Vector3.zero;

        //------------------------------------------------------------------
        void Awake()
        {
            Singleton = this;
        }
        //-
        void Start()
        {
            startPosition = TotalHandler.Singleton.MainActor.transform.position;
        }
        //------------------------------------------------------------------
        // metres on the ground from where the main actor stood at the start
        public float GetRunnedDistance()
        {
            Vector3 position = TotalHandler.Singleton.MainActor.transform.position;
            // Height is ignored: going from (0, 0, 0) to (3, 5, 4) gives 5.
            position.y = startPosition.y;

            return Vector3.Distance(startPosition, position);
        }
    }
}
