/*
 * Extends the spine mover so a second object turns with the spine: each spine step also rotates it
 * about its local Y axis, and reset zeroes its local rotation.
 */
using Engine.PropertyDrawer;
using UnityEngine;

public class StandartMonoSpineMoverWithControlOtherObject : StandartSpineMover
{
    #region Параметры
    #region Внешние
    [SerializeField]
    private Transform _objectForSecondaryRotate;
    #endregion
    #endregion



    #region методы
    protected override void RotateSpine(float deltaRotation)
    {
        base.RotateSpine(deltaRotation);
        _objectForSecondaryRotate.Rotate(Vector3.up, deltaRotation, Space.Self);
    }

    public override void ResetRotation()
    {
        base.ResetRotation();
        _objectForSecondaryRotate.localEulerAngles = Vector3.zero;
    }
    #endregion
}
