/*
 * At Awake, stores the SphereCollider on the same GameObject in a public field.
 */
using UnityEngine;

public class ObjectWithSphereCollider : MonoBehaviour
{
    public SphereCollider SphereCollider;

    void Awake()
    {
        SphereCollider = GetComponent<SphereCollider>();
    }
}
