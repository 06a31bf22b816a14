/*
 * Keeps one transform at a fixed world offset from another, ignoring rotation: Start records the
 * offset, and LateUpdate reapplies it after Update-driven movement.
 */
using UnityEngine;

public class MoverToTarget : MonoBehaviour
{
    #region Параметры
    [Header("Кого двигать")]
    [SerializeField]
    private Transform _forMoveTransform;

    [Header("За кем двигать")]
    [SerializeField]
    private Transform _targetTransform;

    private Vector3 _startDeltaPosition;
    #endregion



    #region Методы
    private void Start()
    {
        _startDeltaPosition = _forMoveTransform.position - _targetTransform.position;
    }

    private void LateUpdate()
    {
        _forMoveTransform.position = _targetTransform.position + _startDeltaPosition;
    }
    #endregion
}
