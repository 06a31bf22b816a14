/*
 * Shows low-health effects on a vehicle. Awake finds the VehicleController on this object or a
 * parent and instantiates two copies of one effects prefab at two neighbouring points from
 * _pointsForEffect, setting both to 1. It then subscribes to health-change and kill events. On a
 * health change for this vehicle's player, the first copy gets armor over max armor and the second
 * switches between 0.1 and 1 at a 2 percent cutoff; a kill sets both back to 1. OnDestroy removes
 * both subscriptions.
 */
using UnityEngine;

namespace Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.LowHpEffects
{
    public class LowHpEffectsController : MonoBehaviour
    {
        /// <summary>
        /// Name fragment that FindAllPointsForLowHpEffectsInVehicleControllerHierarchy searches for
        /// in the vehicle's children.
        /// </summary>
        public const string START_NAME_PART_POINTS_FOR_LOW_HP_EFFECT = "PointForLowHpEffect";

        [SerializeField]
        private ReactOnParametrEffectsBase _reactOnParametrEffectsGroupPrefab;
        [SerializeField]
        private Transform[] _pointsForEffect;

        private VehicleController _vehicle;
        private ReactOnParametrEffectsBase _currentHpEffects;
        private ReactOnParametrEffectsBase _secondaryHpEffects;

        private void Awake()
        {
            _vehicle = GetComponent<VehicleController>();
            if (_vehicle == null)
            {
                _vehicle = GetComponentInParent<VehicleController>();
            }
            CreateEffectsInRandomPoints();
            // The handlers read _vehicle and both effect fields, so those are filled before
            // subscribing.
            Dispatcher.Subscribe(EventId.TankHealthChanged, OnTankHealthChanged, 3);
            Dispatcher.Subscribe(EventId.TankKilled, OnTankKilled, 3);
        }

        private void OnDestroy()
        {
            Dispatcher.Unsubscribe(EventId.TankHealthChanged, OnTankHealthChanged);
            Dispatcher.Unsubscribe(EventId.TankKilled, OnTankKilled);
        }

        private void OnTankHealthChanged(EventId id, EventInfo ei)
        {
            var info = (EventInfo_II)ei;
            var playerId = info.int1;
            // Events arrive for every player, so ones for other vehicles are dropped here.
            if (playerId != _vehicle.data.playerId) return;
            // Health as a fraction of max armor, for example 250 of 1000 gives 0.25. The float
            // cast keeps integer division from rounding it to 0.
            var healthFraction = (float)_vehicle.Armor / _vehicle.MaxArmor;
            _currentHpEffects.SetActualParametrValue(healthFraction);
            // The second effect gets 0.1 only at 2 percent health or less: 0.02 gives 0.1 and 0.03
            // gives 1.
            _secondaryHpEffects.SetActualParametrValue(healthFraction <= 0.02 ? 0.1f : 1f);
        }

        private void OnTankKilled(EventId id, EventInfo ei)
        {
            var info = (EventInfo_III)ei;
            var playerId = info.int1;
            if (playerId != _vehicle.data.playerId) return;
            _currentHpEffects.SetActualParametrValue(1f);
            _secondaryHpEffects.SetActualParametrValue(1f);
        }

        private void CreateEffectsInRandomPoints()
        {
            // Int Random.Range excludes its upper bound, so the index is 0 to Length - 1.
            var firstRandomIndex = UnityEngine.Random.Range(0, _pointsForEffect.Length);
            // The next point, wrapping to 0: with 4 points, index 3 pairs with 0. With a single
            // point both effects share index 0.
            var secondaryRandomIndex = firstRandomIndex + 1 >= _pointsForEffect.Length ? 0 : firstRandomIndex + 1;

            var effectObject = Instantiate(_reactOnParametrEffectsGroupPrefab.gameObject, _pointsForEffect[firstRandomIndex]);
            _currentHpEffects = effectObject.GetComponent<ReactOnParametrEffectsBase>();
            _currentHpEffects.SetActualParametrValue(1f);

            effectObject = Instantiate(_reactOnParametrEffectsGroupPrefab.gameObject, _pointsForEffect[secondaryRandomIndex]);
            _secondaryHpEffects = effectObject.GetComponent<ReactOnParametrEffectsBase>();
            _secondaryHpEffects.SetActualParametrValue(1f);
        }

        /// <summary>
        /// Fills _pointsForEffect with the owning vehicle's children that
        /// FindChildsInHierarchyByPartOfName matches against
        /// START_NAME_PART_POINTS_FOR_LOW_HP_EFFECT, and returns how many were found.
        /// </summary>
        public int FindAllPointsForLowHpEffectsInVehicleControllerHierarchy()
        {
            var vehicleController = GetComponent<VehicleController>();
            if (vehicleController == null)
            {
                vehicleController = GetComponentInParent<VehicleController>();
            }
            _pointsForEffect = vehicleController.transform.FindChildsInHierarchyByPartOfName(START_NAME_PART_POINTS_FOR_LOW_HP_EFFECT).ToArray();
            return _pointsForEffect.Length;
        }
    }
}
