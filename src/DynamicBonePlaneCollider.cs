using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

[AddComponentMenu("Dynamic Bone/Dynamic Bone Plane Collider")]
public class DynamicBonePlaneCollider : DynamicBoneColliderBase
{
    private void OnValidate()
    {
    }

    public override void Collide(ref Vector3 particlePosition, float particleRadius)
    {
        var localNormal = Vector3.up;
        switch (this.m_Direction)
        {
            case Direction.X:
                localNormal = this.transform.right;
                break;
            case Direction.Y:
                localNormal = this.transform.up;
                break;
            case Direction.Z:
                localNormal = this.transform.forward;
                break;
        };
        var localPos = this.transform.TransformPoint(this.m_Center);
        var plane = new Plane(localNormal, localPos);
        var distance = plane.GetDistanceToPoint(particlePosition);
        if (this.m_Bound == Bound.Outside)
        {
            if (distance < 0)
            {
                particlePosition = particlePosition - localNormal * distance;
            }
        }
        else
        {
            if (distance > 0)
            {
                particlePosition = particlePosition - localNormal * distance;
            }
        }
    }

    private void OnDrawGizmosSelected()
    {
        if (!enabled)
            return;

        if (this.m_Bound == Bound.Outside)
        {
            Gizmos.color = Color.yellow;
        }
        else
        {
            Gizmos.color = Color.magenta;
        }

        var localNormal = Vector3.up;
        switch (this.m_Direction)
        {
            case Direction.X:
                localNormal = this.transform.right;
                break;
            case Direction.Y:
                localNormal = this.transform.up;
                break;
            case Direction.Z:
                localNormal = this.transform.forward;
                break;
        };
        var center = this.transform.TransformPoint(this.m_Center);
        Gizmos.DrawLine(center, center + localNormal);
    }
}
