/*
 * Base for components that carry an object toward a target vehicle. Activate moves this mover
 * under a shared mover root and makes the object its child. UpdateMover calls the subclass's Move
 * only while the mover is active and has a target.
 */
using Common.RootForObjectGroups;
using UnityEngine;

namespace Consumables.BattleItems.BattleTurret.Movers
{
    public abstract class BaseMonoBattleTurretMover : MonoBehaviour
    {
        protected VehicleController _target;

        bool _isActive;
        Transform _objectForMove;
        Transform _startParent;


        public virtual void Activate(VehicleController target, Transform objectForMove)
        {
            _target = target;
            _objectForMove = objectForMove;
            _startParent = transform.parent;

            transform.SetParent(RootForObjectGroups.GetRootForObjectInObjectGroup(ObjectGroupType.Mover));
            _objectForMove.SetParent(transform);

            _isActive = true;
        }

        public void UpdateMover()
        {
            if (!_isActive || _target == null)
                return;

            Move();
        }

        /// <summary>
        /// Needs an earlier Activate, because _objectForMove is set there. The carried object goes
        /// to the scene root, not back to its earlier parent.
        /// </summary>
        public void Disactivate()
        {
            _isActive = false;
            _objectForMove.SetParent(null);
            transform.parent = _startParent;
        }


        protected abstract void Move();
    }
}
