/*
 * Four float settings used by bot tasks; UnitTaskAI will not run a task without an instance.
 */
using UnityEngine;

namespace BotGroupAI
{
    public class SettingsGroupAI
    {
        public float DistanceExecuteOrderMove { get; set; }

        public float UpdateSituationDelay { get; set; }

        public float RadiusProtect { get; set; }

        public float RadiusCapture { get; set; }
    }
}
