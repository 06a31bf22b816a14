/*
 * Turns the executor vehicle in place toward a point. StartExecution picks rotation input +1 when
 * _throughRightSide is set and −1 otherwise, each step calls Move(0, that value), and ending sets
 * rotation to 0. Completion uses the 2-degree test in CalculateAngle, which does not depend on the
 * chosen side.
 */
using System.Collections.Generic;
using ClipMaker;
using UnityEngine;

namespace ClipMakerWWR
{
	public class TaskRotateLegCM : TaskBaseCM<ClipMakerBotAI, SituationAI_CM>
	{
		#region Fields
		
		private Vector3 _point;
        private float _rotSpeed;
        private bool _throughRightSide;
        private Transform _vehicleTransform;
        private Transform _turret;
		
		#endregion
		#region Global Properties
		
		public override byte PercentComplete
		{
			get { return (byte)(IsComplete ? 100 : 0); }
		}

		public override bool IsComplete
		{
			get
			{
				return Mathf.Abs(CalculateAngle()) <= 2;
			}
		}
		
		#endregion
		#region Ctor
		
		public TaskRotateLegCM(ClipMakerBotAI executorArg, ICameraAdapter cameraArg, List<IPointsManager> endManagersArg,
		             Vector3 pointArg, bool throughRightSideArg)
			: base(executorArg, cameraArg, endManagersArg)
        {
            _point = pointArg;
            _throughRightSide = throughRightSideArg;
            _vehicleTransform = _executor.ThisVehicle.transform;
            _turret = _executor.ThisVehicle.Turret;
        }
		
		#endregion
		#region Methods
		
        protected override void StartExecution()
        {
            base.StartExecution();
            _rotSpeed = _throughRightSide ? 1 : -1;
        }
        
		protected override void ExecutionBase(BotGroupAI.SituationAI situationArg)
		{
			_executor.Move(0, _rotSpeed);
		}

        protected override void EndExecution()
        {
            base.EndExecution();
            _executor.SetRotation(0);
        }
        
        /// <summary>
        /// Compares the reversed forward axis with the direction from the point to the vehicle, and
        /// the two reversals cancel. E.g. a vehicle at the origin facing +z with the point at
        /// (0,0,5) gives 0.
        /// </summary>
        protected float CalculateAngle()
		{
			Vector3 from = (_vehicleTransform.position - _point).normalized;
			Vector3 to = -_vehicleTransform.forward;
			
			from.y = 0.0f;
			to.y = 0.0f;
		
			return Vector3.Angle(to, from);
		}
	    

        #endregion
    }
}
