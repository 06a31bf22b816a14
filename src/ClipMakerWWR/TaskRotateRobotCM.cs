/*
 * Turns both the legs and the upper part of a robot toward a point within the same execution
 * steps. The leg part feeds rotation input until the vehicle's forward faces the point within 2
 * degrees, then zeroes rotation. The body part calls RotationClipMaker until the turret's up axis
 * does the same. Each part stops on its own, and the task completes only when both flags are set.
 * Reset clears both flags so the task can run again.
 */
using System.Collections.Generic;
using ClipMaker;
using UnityEngine;

namespace ClipMakerWWR
{
	public class TaskRotateRobotCM : TaskBaseCM<ClipMakerBotAI, SituationAI_CM>
	{
		#region Fields
		
		private Vector3 _point;
        private float _rotSpeed;
        private bool _throughRightSide;
        private Transform _vehicleTransform;
        private Transform _turret;
        
        private RobotBotController _robot;
        private bool _completedRotateLeg;
        private bool _completedRotateBody;
        private float _angleLeg;
        private float _angleBody;
        
		#endregion
		#region Global Properties
		
		public override byte PercentComplete
		{
			get { return (byte)(IsComplete ? 100 : 0); }
		}

		public override bool IsComplete
		{
			get { return _completedRotateLeg && _completedRotateBody; }
		}

		#endregion
		#region Ctor
		
		public TaskRotateRobotCM(ClipMakerBotAI executorArg, ICameraAdapter cameraArg, List<IPointsManager> endManagersArg,
		             Vector3 pointArg, bool throughRightSideArg)
			: base(executorArg, cameraArg, endManagersArg)
        {
            _point = pointArg;
            _throughRightSide = throughRightSideArg;
            _vehicleTransform = _executor.ThisVehicle.transform;
            _turret = _executor.ThisVehicle.Turret;
            _robot = _executor.ThisVehicle as RobotBotController;
            
            if(_robot == null)
            {
	            Debug.LogError("Некорректно задан исполнитель. Он равен null");
            }
            
        }

        public override void Reset()
        {
            base.Reset();
            
            _completedRotateLeg = false;
            _completedRotateBody = false;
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
	        if (!_completedRotateLeg)
	        {
		        _executor.Move(0, _rotSpeed);
		        // Reversed forward paired with a direction taken from the point gives 0 when
		        // forward faces the point.
		        _angleLeg = AngleIgnoreY(_vehicleTransform.position, -_vehicleTransform.forward);
		        if(Mathf.Abs(_angleLeg) <= 2)
		        {
			        _completedRotateLeg = true;
			        // Rotation input is zeroed as soon as the legs are aligned, even while the
			        // body is still turning.
			        _executor.SetRotation(0);
		        }
	        }

	        if (!_completedRotateBody)
	        {		       
		        _robot.RotationClipMaker(_point, _throughRightSide);
		        _angleBody = AngleIgnoreY(_turret.position, -_turret.up);
		        if(Mathf.Abs(_angleBody) <= 2)
		        {
			        _completedRotateBody = true;
		        }
	        }
        }

        /// <summary>
        /// Unsigned horizontal angle, 0 to 180 degrees, between the look direction and the
        /// direction from the start point to the target. E.g. a turret at the origin with up
        /// (1,0,0) and target (0,0,4) gives 90.
        /// </summary>
        protected float AngleIgnoreY(Vector3 pointStartCalculateArg, Vector3 directionLookNowArg)
        {
	        Vector3 from = (pointStartCalculateArg - _point).normalized;
	        Vector3 to = directionLookNowArg;
			
	        from.y = 0.0f;
	        to.y = 0.0f;
		
	        return Vector3.Angle(to, from);
        }
	    

        #endregion
    }
}
