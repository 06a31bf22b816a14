// Stand-in for Cinemachine.Utility.UnityVectorExtensions (Cinemachine's vector helpers): projection on a
// plane, the near-zero test and the signed angle about an axis, in Unity's left-handed conventions.
using UnityEngine;

namespace Cinemachine.Utility
{
    public static class UnityVectorExtensions
    {
        /// <summary>Lengths below this count as zero.</summary>
        public const float Epsilon = 0.0001f;

        /// <summary>The vector less its part along the plane's normal.</summary>
        public static Vector3 ProjectOntoPlane(this Vector3 vector, Vector3 planeNormal)
        {
            return vector - Vector3.Project(vector, planeNormal);
        }

        public static bool AlmostZero(this Vector3 v)
        {
            return v.sqrMagnitude < Epsilon * Epsilon;
        }

        /// <summary>
        /// The angle in degrees from one vector to the other, signed by the turn's sense about
        /// refNormal: forward to right about up is +90.
        /// </summary>
        public static float SignedAngle(Vector3 from, Vector3 to, Vector3 refNormal)
        {
            if (from.AlmostZero() || to.AlmostZero())
            {
                return 0f;
            }
            float angle = Vector3.Angle(from, to);
            return Vector3.Dot(refNormal, Vector3.Cross(from, to)) < 0f ? -angle : angle;
        }
    }
}
