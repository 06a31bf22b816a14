using UnityEngine;

/// <summary>
/// Turns an effect (a shot's streak) to the point it flies to.
/// </summary>
public class EffectMover : MonoBehaviour
{
    public void SetPointForLook(Vector3 point)
    {
        transform.LookAt(point);
    }
}
