using UnityEngine;

namespace BotGroupAI
{
    // Represent a object that has combat potential
    public interface ICombatPotential
    {
        string Name { get; }
        Vector3 Position { get; }
        int TeamID{ get; }
        /// <summary>
        /// Read-only view; nothing here lets a caller change or destroy the object.
        /// </summary>
        bool IsDestroyed { get; }
    }
}
