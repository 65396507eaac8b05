using UnityEngine;

namespace MelsaVex.VRSystem
{
    // a spawn point for the NPC humans of ActorHandler
    public class ActorTypeGeneratorPoint : MonoBehaviour
    {
        public HumanType LinkedActorType = null;
    }
}
