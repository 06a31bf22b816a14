/*
 * Contract for a clip waypoint that also plays and can be hidden: it has a position, a dead flag,
 * settable links to the previous and next point, start and end speeds, and takes its settings and
 * executor from an IPointsManager, each call returning a bool. It can also be reparented under a
 * Transform, restarted from the beginning, and asked for its settings.
 */
using UnityEngine;

namespace ClipMaker
{
    // Represent the waypoint, which will call the specified actions
    public interface IPointActions : IPlay, IHideable
    {
        bool InstalledExecutor { get; }
        Vector3 Position { get; }
        bool Dead { get; }

        IPointActions PrevPoint { get; set; }
        IPointActions NextPoint { get; set; }
        float StartSpeed { get; }
        float EndSpeed { get; }

        bool SetSettings(IPointsManager managerArg);
        void SetParent(Transform transformArg);
        bool SetExecutor(IPointsManager managerArg);
        void StartFromBeginning();
        SettingsPointActions GetSettings();
    }
}
