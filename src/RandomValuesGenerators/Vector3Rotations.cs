using UnityEngine;
using Rnd = UnityEngine.Random;

namespace RandomValuesGenerators
{
    public class Vector3Rotations
    {
        public static Vector3 LasyRotateOnSharpAngleInXzPlane(Vector3 origin, float minRotationInPartOfRightAngle = 0, float maxRotationInPartOfRightAngle = 1)
        {
            Vector3 RandomizeVector = origin;

            LasyRotateOnRightAngleInXzPlane(ref RandomizeVector);

            // Blends between the original and the turned vector by a random fraction, so 0 keeps
            // the direction and 1 gives the full right angle. The result is normalized, so it
            // always has unit length.
            return Vector3.Lerp(origin, RandomizeVector, Rnd.Range(minRotationInPartOfRightAngle, maxRotationInPartOfRightAngle)).normalized;
        }

        /// <summary>
        /// Flips the sign of x or z at random, then swaps their magnitudes while each keeps its new
        /// sign, giving a right-angle turn either way in XZ. Example: (1,0,2) with x flipped
        /// becomes (-2,0,1). A zero keeps the sign of its flip, so (0,0,1) turns too.
        /// </summary>
        static void LasyRotateOnRightAngleInXzPlane(ref Vector3 vectorForChange)
        {
            if (Rnd.Range(0, 2) == 1)
            { vectorForChange.x *= -1; }
            else
            { vectorForChange.z *= -1; }

            var oldZ = vectorForChange.z;
            vectorForChange.z = System.MathF.CopySign(System.Math.Abs(vectorForChange.x), vectorForChange.z);
            vectorForChange.x = System.MathF.CopySign(System.Math.Abs(oldZ), vectorForChange.x);
            return;
        }
    }
}
