// Stand-in for Unity's Physics: a raycast against the boxes of the active 3D colliders (position, and
// lossyScale times the collider's size). There is no simulation.
using System;

namespace UnityEngine
{
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Collider collider in go.GetComponents<Collider>())
                {
                    if (!collider.enabled)
                    {
                        continue;
                    }
                    // Rotation and collider shape are ignored: every collider is tested as an
                    // axis-aligned box around the object's position.
                    Vector3 half = Vector3.Scale(go.transform.lossyScale, collider.BoxSize) * 0.5f;
                    half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
                    if (Hit(ray, go.transform.position - half, go.transform.position + half, out float distance) && distance < best)
                    {
                        best = distance;
                        hitInfo.collider = collider;
                    }
                }
            }
            return hitInfo.collider != null;
        }

        private static bool Hit(Ray ray, Vector3 min, Vector3 max, out float distance)
        {
            // Because near starts at 0, a ray whose origin lies inside a box hits it at distance
            // 0, whereas Unity ignores colliders the origin is inside.
            float near = 0f;
            float far = float.MaxValue;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
            float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z };
            float[] hi = { max.x, max.y, max.z };
            distance = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i];
                float t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far)
                {
                    return false;
                }
            }
            distance = near;
            return true;
        }
    }
}
