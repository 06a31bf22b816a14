/*
 * Scene action that builds a TaskRotateLegCM to turn the executor vehicle toward LookAt, with the
 * inspector flag choosing the turn direction. Reset defaults the target to a point just beside the
 * parent object.
 */
using ClipMaker;
using UnityEngine;

namespace ClipMakerWWR
{
	public class TaskAdapterRotateLeg : TaskAdapterWWR
	{
		#region Static Fields

		public const string Name = "Развернуть ноги";
        public const string ContextMenuPath = "GameObject/ClipMaker/Действия.WWR/Развернуть ноги";
        
		#endregion
		#region Inspector Fields
		
		[SerializeField] private Vector3 _lookAt = Vector3.zero;
		/// <summary>
		/// When true, TaskRotateLegCM uses rotation input +1; when false, it uses −1.
		/// </summary>
		[SerializeField] private bool _isRightSideRotation = false;


		#endregion
		#region Global Properties
		
		public override string Icon
		{
			get { return "RotateLeg"; }
		}
		
		public Vector3 LookAt
		{
			get { return _lookAt; }
			set { _lookAt = value; }
		}


		#endregion
		#region Methods
		
        public override void Reset()
        {
            base.Reset();

            // E.g. a parent at (5,0,3) gives a default target of (7,0,3).
            _lookAt = gameObject.transform.parent.position;
            _lookAt.x += 2;
        }
        
        public override void InitializeTask(GameObject unitArg)
        {
	        base.InitializeTask(unitArg);

	        if (_executor != null)
	        {
		        _task = new TaskRotateLegCM(_executor.BotAI as ClipMakerBotAI, CameraAdapter, EndManagers, _lookAt, _isRightSideRotation);
	        }
        }

        public override string GetName()
        {
	        return Name;
        }

        #endregion
	}
}
