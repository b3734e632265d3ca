// Stand-in for the engine: Bounds (axis-aligned box) and Plane.
namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center, extents;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
    }

    /// <summary>Plane of points p with Dot(normal, p) + distance == 0; normal is unit length.</summary>
    public struct Plane
    {
        public Vector3 normal;
        public float distance;

        public Plane(Vector3 inNormal, Vector3 inPoint) { normal = inNormal.normalized; distance = -Vector3.Dot(normal, inPoint); }

        public float GetDistanceToPoint(Vector3 p) => Vector3.Dot(normal, p) + distance;
    }
}
