/*
 * Keeps a set of particle effects following the player's own vehicle. Awake gets the
 * IPositionSynchroniser on the same object. If a vehicle already exists, Awake targets it at once;
 * otherwise the MainTankAppeared event does so later. Either way, the vehicle's transform goes to
 * the synchroniser and all effects start playing. After that, Update moves the object each frame
 * while the vehicle is available.
 */
using System;
using System.Linq.Expressions;
using Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.LogicHierarchy.Synchronisation;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.EffectsController
{
    public class PointForWeatherEffectsController : MonoBehaviour
    {
        [SerializeField] 
        private ParticleSystem[] _effectsForPlay;
        private VehicleController _ourVehicle;
        private IPositionSynchroniser _positionSynchroniser;

        private void Awake()
        {
            _positionSynchroniser = GetComponent<IPositionSynchroniser>();
            
            if (BattleController.MyVehicle != null)
            {
                FindMainVehicleAndStartFallowing();
            }
            
            // The subscription is made even when a vehicle was already found, so a later vehicle
            // replaces the target and replays the effects.
            Dispatcher.Subscribe(EventId.MainTankAppeared, OnMainTankAppeared, 3);
        }

        private void OnDestroy()
        {
            // Pairs with the subscription in Awake so the dispatcher stops calling this component
            // once it is destroyed.
            Dispatcher.Unsubscribe(EventId.MainTankAppeared, OnMainTankAppeared);
        }

        private void Update()
        {
            if (_ourVehicle != null && _ourVehicle.IsAvailable)
            {
                _positionSynchroniser.Synchronise();
            }
        }

        private void OnMainTankAppeared(EventId id, EventInfo ei)
        {
            FindMainVehicleAndStartFallowing();
        }

        private void FindMainVehicleAndStartFallowing()
        {
            _ourVehicle = BattleController.MyVehicle;
            _positionSynchroniser.SetTarget(_ourVehicle.transform);
            PlayEffects();
        }

        private void PlayEffects()
        {
            foreach (var particleSystem in _effectsForPlay)
            {
                particleSystem.Play();
            }
        }
    }
}
