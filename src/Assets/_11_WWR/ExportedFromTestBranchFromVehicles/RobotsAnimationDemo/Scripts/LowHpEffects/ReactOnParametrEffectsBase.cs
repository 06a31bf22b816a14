/*
 * Abstract effect group that takes one float parameter, which LowHpEffectsController sets from
 * health.
 */
using System;
using UnityEngine;

namespace Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.LowHpEffects
{
    [Serializable]
    public abstract class ReactOnParametrEffectsBase : MonoBehaviour
    {
        public abstract void SetActualParametrValue(float newParametrValue);
    }
}
