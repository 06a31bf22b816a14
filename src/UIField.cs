/*
 * Holds an inspector-assigned tk2d depth mask reference for a field.
 */
using UnityEngine;

public class UIField : MonoBehaviour
{
    public tk2dUIMask depthmask;
}
