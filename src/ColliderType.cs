/// <summary>
/// Collider shapes, numbered from zero in declaration order: Box through Mesh.
/// </summary>
public enum ColliderType
{
    Box,
    Capsule,
    Sphere,
    Mesh
}
