/*
 * Moves the executor to a point on the ground plane. On start it gives the point to the bot and
 * searches for a path one frame later, with the vehicle's own obstacle switched off. Until that
 * search sets _pathFound, execution steps do nothing; after that each step calls Move(true). The
 * task completes when the executor is within the given distance of the point, and ending it stops
 * the bot and clears its requested direction.
 */
using System.Collections.Generic;
using ClipMaker;
using UniRx;
using UnityEngine;

namespace ClipMakerWWR
{
	public class TaskMoveCM : TaskBaseCM<ClipMakerBotAI, SituationAI_CM>
	{
		#region Fields

		private Vector3 _point;
		private float _distanceExecute;
		private bool _pathFound;
		private VehicleController _vehicle;
		
		#endregion
		#region Global Properties

		public override byte PercentComplete
		{
			get { return (byte)(IsComplete ? 100 : 0); }
		}

		public override bool IsComplete
		{
			// Full 3D distance to a point whose y was set to 0, so height counts too; e.g. a unit
			// at (3,1,4) and point (0,0,0) gives about 5.10.
			get { return Vector3.Magnitude(_executor.Position - _point) < _distanceExecute; }
		}

		#endregion
		#region Ctor
		
		public TaskMoveCM(ClipMakerBotAI executorArg, ICameraAdapter cameraArg, List<IPointsManager> endManagersArg, 
				float distanceExecuteArg, Vector3 pointArg)
			: base(executorArg, cameraArg, endManagersArg)
		{
			_point = pointArg;
			_point.y = 0;
			_distanceExecute = distanceExecuteArg;
			_pathFound = false;
			_vehicle = executorArg.ThisVehicle;
		}
        
        public override void Reset()
        {
            base.Reset();

            _pathFound = false;
        }

		#endregion
		#region Methods
		
        protected override void StartExecution()
        {
            base.StartExecution();

            _executor.PositionToMove = _point;
            FindPath();
        }
        
        protected override void ExecutionBase(BotGroupAI.SituationAI situationArg)
        {
	        if (_pathFound)
	        {
		        _executor.Move(true);
	        }
        }
        
        protected override void EndExecution()
        {
            base.EndExecution();
            
            _executor.Stop();
			_executor.ThisVehicle.NeedDirectionByBotAI = ClipMakerData.VectorZero;
			_pathFound = false;
        }
		
        /// <summary>
        /// async void: StartExecution returns before the search finishes, which is why
        /// ExecutionBase checks _pathFound first.
        /// </summary>
        protected async void FindPath()
        {
	        _vehicle.SelfObstacle.enabled = false;
	        
	        await Observable.NextFrame();
	        
	        _pathFound = _executor.FindPath();
	        
	        _vehicle.SelfObstacle.enabled = true;

        }
        
        #endregion
    }
}
