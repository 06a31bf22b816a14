/*
 * Contract for aiming at a target vehicle: an Aiming step, the target and hit position, and flags
 * for whether the head and each hand see the target and whether a crit zone is aimed.
 */
using UnityEngine;

namespace Battle.Aiming
{
    public interface IAimingController
    {
        void Aiming();
        VehicleController Target { get; set;  }
        Vector3 HitInTargetPosition { get; set; }
        bool IsHeadSeeTarget { get; }
        bool IsRightHandSeeTarget { get; }
        bool IsLeftHendSeeTarget { get; }
        bool CritZoneAimed { get; }
    }
}
