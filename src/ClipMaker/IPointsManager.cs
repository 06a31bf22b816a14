/*
 * Contract for a named manager that plays a sequence of waypoints against a target GameObject, can
 * loop or play at start, draws gizmos with a set size and sphere and line colours, accepts points
 * by position or as IPointActions objects, checks whether a point belongs to it, and reports its
 * start position.
 */
using UnityEngine;

namespace ClipMaker
{
    // Represent a sequence of callings with some actions during waypoint moving 
    public interface IPointsManager : IHideable, IPlay
    {
        string Name { get; }
        bool PlayAtStart { get; set; }
        bool LoopPlay { get; set; }
        GameObject Target { get; set; }
        float SizeGizmos { get; set; }
        Color ColorSphere { get; set; }
        Color ColorLine { get; set; }
        void AddPoint(Vector3 positionArg);
        void AddPoint(IPointActions pointActionsArg);
        bool Belongs(IPointActions pointArg);
        string Description { get; set; }
        Vector3 GetStartPoisiton();
    }
}
