// Stand-in for the NonConvexMeshCollider asset script (named only by the XLua bridge): written from the callers in src/.
using UnityEngine;

public class NonConvexMeshCollider : MonoBehaviour
{
    public class Box
    {
    }

    public class Vector3Int
    {
    }
}
