/*
 * Raises BeginPlay once, on the first tank respawn event received after SpawnDispatcher reports
 * that spawning has ended; ClipManager starts the scene chain from it.
 */
using ClipMaker;
using ClipMakerWWR;
using System;

namespace ClipMakerTORRETIA
{
    /// <summary>
    /// Запускает менеджерам задач цепочку сцен
    /// </summary>
    public class ClipMakerStarterTORRETIA : IClipMakerStarter
    {
        public event Action BeginPlay;

        /// <summary>
        /// Запуск должен выполнятся 1 раз
        /// </summary>
        private bool _beginned;

        public ClipMakerStarterTORRETIA()
        {
            // An empty handler keeps BeginPlay from being null when it is raised with no other
            // subscribers.
            BeginPlay += () => { };
            Dispatcher.Subscribe(EventId.TankRespawned, new Dispatcher.EventSubscribeHandler(BeginClip), SubscriptionPriority.Default);
        }

        protected void BeginClip(EventId eventIdArg, EventInfo eventInforArg)
        {
            if (!_beginned && SpawnDispatcher.EndedSpawn)
            {
                _beginned = true;
                BeginPlay();
            }
        }
    }
}
