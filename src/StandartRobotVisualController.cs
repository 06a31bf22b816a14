/*
 * Drives a robot's visuals by forwarding calls to a leg mover, a spine mover, a weapon generator
 * and an animator assigned in the Inspector. Init fetches and initializes the head, right and left
 * weapons, and shot points and weapon use depend on it having run. Speed in meters per second
 * works only after SetSpeedBorders has stored a RobotSpeedContainer; that speed is turned into a
 * percentage and passed to both leg speed setters. Spine speed can be tied to camera speed by a
 * percentage that must lie above 0 and at most 100.
 */
using Battle.VehicleControllers.VehiclesComponents;
using UnityEngine;

public class StandartRobotVisualController : BaseMonoRobotVisualController
{
        /// <summary>
        /// The Russian header reads "required components".
        /// </summary>
        [Header("Обязательные компоненты")]
        [SerializeField]
        protected BaseLegMover LegMover;
        [SerializeField]
        protected BaseSpineMover SpineMover;
        [SerializeField]
        protected BaseMonoWeaponController WeaponGenerator;
        [SerializeField]
        protected BaseRobotAnimator RobotAnimator;

        private WeaponWWR _headWeapon; 
        private WeaponWWR _rightWeapon; 
        private WeaponWWR _leftWeapon;

        private RobotSpeedContainer _speedContainer;
        /// <summary>
        /// Guards SetMoveSpeedInMetersPerSeconds until SetSpeedBorders has run; nothing sets it
        /// back to false.
        /// </summary>
        private bool _isSpeedBodersWasSeted;

        public override void Init()
        {
            base.Init();
            CreateWeapons();
        }

        public override void MoveInDirection(Vector3 directionForMove)
        {
            LegMover.MoveLegs(directionForMove);
        }

        public override void FastRotateLegsInDirect(Vector3 needDirection, bool needRotateSpineInOtherSide = true)
        {
            LegMover.OldRotateTo(needDirection, Mathf.Infinity, needRotateSpineInOtherSide);
        }

        public override void RotateSpineToValue(float newDeltaRotate)
        {
            SpineMover.RotationToValue(newDeltaRotate);
        }

        public override float RotateSpine(float rotateCoeff)
        {
            return SpineMover.RotateOnProcentOfMaxRotationSpeed(rotateCoeff);
        }

        public override void SetMovePercentSpeed(float newMovePercentSpeed)
        {
            LegMover.SetMovePercentSpeed(newMovePercentSpeed);
            LegMover.SetRotationPercentSpeed(newMovePercentSpeed);
        }

        public override void SetMoveSpeedInMetersPerSeconds(float newMoveSpeedInMetersPerSeconds)
        {
            if (!_isSpeedBodersWasSeted)
            {
                // The Russian message says the speed borders were not set, and the speed stays
                // unchanged.
                Debug.LogError("Не были заданы границы скорости"); 
                return;
            }
            
            // Maps the speed into the animation range and then adds 100. With min 2, max 6 and 4
            // m/s, this gives 0.5, then 50, then 150. The minimum speed gives 100 and the maximum
            // gives 200.
            var newLocalSpeed = (newMoveSpeedInMetersPerSeconds - _speedContainer.MinAnimationSpeed) / (_speedContainer.MaxAnimationSpeed - _speedContainer.MinAnimationSpeed);
            var newPercentageOfSpeed = newLocalSpeed * 100;
            var newPercentageOfSpeedWithOffset = newPercentageOfSpeed + 100;
            SetMovePercentSpeed(newPercentageOfSpeedWithOffset);
        }

        public override void SetLegRotationSpeed(float newRotationSpeed)
        {
            LegMover.SetRotationSpeed(newRotationSpeed);
        }

        public override Transform GetWeaponInRightHandShotPoint()
        {
            // Null until Init has created the weapons, so calling this earlier throws.
            return _rightWeapon.shotPoint;
        }

        public override Transform GetWeaponInLeftHandShotPoint()
        {
            return _leftWeapon.shotPoint;
        }

        public override void SetSpineRotationSpeed(float newRotationSpeed)
        {
            SpineMover.SetRotationSpeed(newRotationSpeed);
        }

        public override void BindSpineRotationSpeedToCamRotationSpeed(float camRotationSpeed, float percentagesOfCamSpeed)
        {
            // NaN has to be caught here, because every comparison with NaN is false and it would
            // pass both range checks below.
            if (float.IsNaN(percentagesOfCamSpeed) || float.IsInfinity(percentagesOfCamSpeed))
            {
                Debug.LogError("Значение коэффициента скорости поворота башни имеет некорректный формат");
                return;
            }

            if (percentagesOfCamSpeed <= 0f)
            {
                Debug.LogError("Коэффициент скорости поворота не может быть нулевым или отрицательным!!!");
                return;
            }

            if (percentagesOfCamSpeed > 100f)
            {
                Debug.LogError("Коэффициент скорости поворота не может быть больше 100, это бессмысленно !!!");
                return;
            }

            // Example: a camera speed of 180 at 50 percent gives a spine speed of 90.
            SpineMover.SetRotationSpeed(camRotationSpeed * percentagesOfCamSpeed / 100f);
        }

        public override void UseRightWeapon()
        {
            UseTheWeapon(_rightWeapon);
        }

        public override void UseLeftWeapon()
        {
            UseTheWeapon(_leftWeapon);
        }

        public override void UseHeadWeapon()
        {
            UseTheWeapon(_headWeapon);
        }

        public override void Death()
        {
            RobotAnimator.Death();
        }

        public override void ResetAllToDefault()
        {
            SpineMover.ResetRotation();
            RobotAnimator.ResetAllToDefault();
        }

        public override void SetSpeedBorders(RobotSpeedContainer robotSpeedContainer)
        {
            _isSpeedBodersWasSeted = true;
            _speedContainer = robotSpeedContainer;
        }

        private void UseTheWeapon(WeaponWWR weaponForUse)
        {
            // Null before Init. The Russian message says the weapon was not found, and nothing is
            // used.
            if (weaponForUse == null)
            {
                Debug.LogError("Оружие не найдено");
                return;
            }
            RobotAnimator.WeaponUsing(weaponForUse);
            weaponForUse.Shot();
        }

        /// <summary>
        /// Public and called by Init. All three weapons are fetched before any is initialized, and
        /// calling this again re-fetches and re-initializes all three.
        /// </summary>
        public void CreateWeapons()
        {
            _headWeapon = WeaponGenerator.GetHeadtWeaponPrefab();
            _rightWeapon = WeaponGenerator.GetRightWeaponPrefab();
            _leftWeapon = WeaponGenerator.GetLeftWeaponPrefab();
            _headWeapon.Init();
            _rightWeapon.Init();
            _leftWeapon.Init();
        }
}
