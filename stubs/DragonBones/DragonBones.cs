// Stand-in for the DragonBones runtime (the armature display component): written from the callers in src/.
using UnityEngine;

namespace DragonBones
{
    public class ArmatureDisplay : MonoBehaviour
    {
    }
}
