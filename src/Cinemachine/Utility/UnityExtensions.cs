using UnityEngine;

namespace Cinemachine.Utility
{
    /// <summary>
    /// Angles taken and returned by these helpers are in degrees.
    /// </summary>
    public static class UnityQuaternionExtensions
    {
        /// <summary>
        /// An alternative to Quaternion.Slerp(), which preserves an upvector.</summary>
        public static Quaternion SlerpWithReferenceUp(
                Quaternion qA, Quaternion qB, float t, Vector3 up)
        {
            Vector3 vA = (qA * Vector3.forward).ProjectOntoPlane(up);
            Vector3 vB = (qB * Vector3.forward).ProjectOntoPlane(up);
            // A forward parallel to up has no heading in the plane, so fall back to a plain slerp.
            if (vA.AlmostZero() || vB.AlmostZero())
                return Quaternion.Slerp(qA, qB, t);

            Quaternion qBase = Quaternion.LookRotation(vA, up);
            // Both rotations are expressed relative to qBase, the frame looking along vA with the
            // given up, so the interpolation turns around that up.
            Quaternion qAInBase = Quaternion.Inverse(qBase) * qA;
            Quaternion qBInBase = Quaternion.Inverse(qBase) * qB;
            var eulerA = qAInBase.eulerAngles;
            var eulerB = qBInBase.eulerAngles;
            // LerpAngle takes the short way round 360, e.g. 350 to 10 at t=0.5 gives 0 rather than
            // 180.
            return qBase * Quaternion.Euler(
                    Mathf.LerpAngle(eulerA.x, eulerB.x, t),
                    Mathf.LerpAngle(eulerA.y, eulerB.y, t),
                    Mathf.LerpAngle(eulerA.z, eulerB.z, t));
        }

        /// <returns>A Quaternion whose components are  the normalized
        /// components of q.</returns>
        public static Quaternion Normalized(this Quaternion q)
        {
            // Normalizes the components as a plain 4D vector; a zero quaternion stays zero.
            Vector4 v = new Vector4(q.x, q.y, q.z, q.w).normalized;
            return new Quaternion(v.x, v.y, v.z, v.w);
        }

        /// <summary>
        /// Get the rotation and pitch of a camera looking at a particular target.
        /// This will be the rotation and pitch that will put the camera up vector
        /// as close as possible to the InverseTransformDirection(worldUp).
        /// </summary>
        /// <param name="orient">Current orientation of the camera.</param>
        /// <param name="lookAtDir">Direction in world space to the target that
        /// the camera wants to look at.</param>
        /// <param name="worldUp">World up direction.</param>
        /// <returns>Angles, in degrees, to be applied to the camera to make it
        /// look at the target.  X is pitch, Y is yaw</returns>
        public static Vector2 GetCameraRotationToTarget(
                this Quaternion orient, Vector3 lookAtDir, Vector3 worldUp)
        {
            // Early out for zero-vector, because it contains no directional information
            if (lookAtDir.AlmostZero())
                return Vector2.zero;
            
            // Work in camera-local space
            Quaternion qStrip = Quaternion.Inverse(orient);
            Vector3 up = qStrip * worldUp;
            lookAtDir = qStrip * lookAtDir;

            // Get the heading (y)
            float heading = 0;
            // Heading is measured in the plane perpendicular to up; a target straight along up
            // keeps heading 0.
            Vector3 planeDir = lookAtDir.ProjectOntoPlane(up);
            if (!planeDir.AlmostZero())
            {
                Vector3 refFwd = Vector3.forward.ProjectOntoPlane(up);
                if (refFwd.AlmostZero())
                {
                    // up and fwd are probably parallel, use a different reference
                    if (Vector3.Dot(refFwd, up) > 0)
                        refFwd = Vector3.down.ProjectOntoPlane(up);
                    else
                        refFwd = Vector3.up.ProjectOntoPlane(up);
                }
                heading = UnityVectorExtensions.SignedAngle(refFwd, planeDir, up);
            }

            // Get the tilt (x)
            // Tilt is complicated because if we are looking down,
            // then the "up" vector has to count for the tilt
            Quaternion qHead = Quaternion.AngleAxis(heading, up);
            // Tilt is measured around the right axis after the heading is applied, so it does not
            // depend on yaw.
            float tilt = UnityVectorExtensions.SignedAngle(
                    qHead * Vector3.forward, lookAtDir, qHead * Vector3.right);
            return new Vector2(tilt, heading);
        }

        /// <summary>
        /// Pan is applied on the left, around world up in world space; tilt on the right, around
        /// the camera's own right axis. Swapping the order changes the result.
        /// </summary>
        public static Quaternion ApplyCameraRotation(
                this Quaternion orient, Vector2 rot, Vector3 worldUp)
        {
            Quaternion qTilt = Quaternion.AngleAxis(rot.x, Vector3.right);
            Quaternion qPan = Quaternion.AngleAxis(rot.y, worldUp);
            return qPan * orient * qTilt;
        }
    }
    public static class UnityRectExtensions
    {
        /// <summary>
        /// Create a rect that is the inflation of the original rect by the specified delta
        /// </summary>
        public static Rect Inflated(this Rect r, Vector2 delta)
        {
            // Grows each side by delta, e.g. (0,0,10,10) with delta (1,2) gives (-1,-2,12,14); a
            // negative delta shrinks it.
            return new Rect(
                    r.xMin - delta.x, r.yMin - delta.y,
                    r.width + delta.x*2, r.height + delta.y*2);
        }
    }
}
