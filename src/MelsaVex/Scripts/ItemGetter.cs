using UnityEngine;

namespace MelsaVex.VRSystem
{
    // the money pickup
    public class ItemGetter : MonoBehaviour
    {
    }
}
