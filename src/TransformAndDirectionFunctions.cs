/*
 * Maps a direction name to the matching axis of a transform, expressed in world space.
 */
using UnityEngine;

public class TransformAndDirectionFunctions
{
    public enum Direct { None, up, down, right, left, forward, back }
    
    /// <summary>
    /// Left, down and back are the negated right, up and forward vectors; None or any other value
    /// returns zero and logs an error.
    /// </summary>
    public static Vector3 GetCustomDirectForTransform(Transform transform, TransformAndDirectionFunctions.Direct direct)
    {
        Vector3 vectorDirection;
        switch (direct)
        {
            case Direct.right:
                vectorDirection = transform.right;
                break;
            case Direct.left:
                vectorDirection = -transform.right;
                break;
            case Direct.up:
                vectorDirection = transform.up;
                break;
            case Direct.down:
                vectorDirection = -transform.up;
                break;
            case Direct.forward:
                vectorDirection = transform.forward;
                break;
            case Direct.back:
                vectorDirection = -transform.forward;
                break;
            default:
                vectorDirection = Vector3.zero;
                Debug.LogError($"_directForNormal = {direct} не поддерживается");
                break;
        }

        return vectorDirection;
    }
}
