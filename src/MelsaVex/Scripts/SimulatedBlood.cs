/*
 * A blood effect that shows by activating its own object.
 */
using UnityEngine;

namespace MelsaVex.VRSystem
{
    public class SimulatedBlood : MonoBehaviour
    {
        public void Show() { gameObject.SetActive(true); }
    }
}
