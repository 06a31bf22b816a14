/*
 * Turns a robot's upper part toward a point. Each execution step calls RotationClipMaker with the
 * point and the side flag, and the task counts as complete once CalculateAngle gives 2 degrees or
 * less. The executor's vehicle must be a RobotBotController; otherwise an error is logged and the
 * controller, transform and turret fields stay null.
 */
using System.Collections.Generic;
using ClipMaker;
using UnityEngine;

namespace ClipMakerWWR
{
	public class TaskRotateBodyCM : TaskBaseCM<ClipMakerBotAI, SituationAI_CM>
	{
		#region Fields

		private Vector3 _point;
		private RobotBotController _robotController;
		private Transform _transform;
		private Transform _turret;
		private float _startAngle;
		private bool _rightSideRotation;
		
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

		public TaskRotateBodyCM (ClipMakerBotAI executorArg, ICameraAdapter cameraArg, List<IPointsManager> endManagersArg, 
				Vector3 pointArg, bool rightSideRotationArg)
			: base(executorArg, cameraArg, endManagersArg)
		{
			_point = pointArg;
			_robotController = executorArg.ThisVehicle as RobotBotController;
			_transform = _robotController != null ? _robotController.transform : null;
			_turret = _robotController != null ? _robotController.Turret : null;
			_rightSideRotation = rightSideRotationArg;
			
			if(_robotController == null)
			{
				Debug.LogError("Некорректно задан исполнитель. Он равен null");
			}
		}
		#endregion
		#region Methods
		
        protected override void StartExecution()
        {
            base.StartExecution();
			
            // Start angle is stored in _startAngle.
            _startAngle = CalculateAngle();
        }
        
		protected override void ExecutionBase(BotGroupAI.SituationAI situationArg)
		{
            _robotController.RotationClipMaker(_point, _rightSideRotation);
        }
        
        /// <summary>
        /// Flattens both vectors after normalizing, giving the horizontal angle in degrees between
        /// the turret's up axis and the direction to the point. E.g. a turret at the origin with up
        /// (1,0,0) and point (0,0,4) gives 90.
        /// </summary>
        protected float CalculateAngle()
        {
	        Vector3 from = (_point - _turret.position).normalized;
	        Vector3 to = _turret.up;
	
	        from.y = 0.0f;
	        to.y = 0.0f;
	
	        return Vector3.Angle(to, from);
        }
	    

        #endregion
    }
}
