// Stand-in for Dynamic Bone (global DynamicBone, DynamicBoneColliderBase, DynamicBoneCollider): components that keep their settings; no bone simulation runs; written from the callers in src/.
using System.Collections.Generic;
using UnityEngine;

public class DynamicBone : MonoBehaviour
{
    public List<DynamicBoneColliderBase> m_Colliders = new List<DynamicBoneColliderBase>();
}

public class DynamicBoneColliderBase : MonoBehaviour
{
    public enum Direction { X, Y, Z }
    public enum Bound { Outside}

    public Direction m_Direction = Direction.Y;
    public Vector3 m_Center = Vector3.zero;
    public Bound m_Bound = Bound.Outside;

    /// <summary>Pushes a particle of the given radius out of (or into) the collider.</summary>
    public virtual void Collide(ref Vector3 particlePosition, float particleRadius)
    {
    }
}

public class DynamicBoneCollider : DynamicBoneColliderBase
{
}
