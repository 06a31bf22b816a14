/*
 * Contract for an object that is given a Unity Transform through SetTarget and aligns position
 * through Synchronise.
 */
using UnityEngine;

namespace Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.LogicHierarchy.Synchronisation
{
    public interface IPositionSynchroniser
    {
        void Synchronise();
        void SetTarget(Transform newTarget);
    }
}
