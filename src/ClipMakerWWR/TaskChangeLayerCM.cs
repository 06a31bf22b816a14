/*
 * One-step task that sets the executor vehicle's OwnLayer to the given layer on its first
 * execution step and then reports complete, so progress jumps from 0 straight to 100. Reset clears
 * the flag, so the layer is applied again when the task runs again.
 */
using System.Collections.Generic;
using ClipMaker;
using UnityEngine;

namespace ClipMakerWWR
{
	public class TaskChangeLayerCM : TaskBaseCM<ClipMakerBotAI, SituationAI_CM>
	{
		#region Fields
		
		private bool _changedLayer;
		private int _layer;
		
		#endregion
		#region Global Properties
		
		public override byte PercentComplete
		{
			get { return (byte)(IsComplete ? 100 : 0); }
		}
		
		public override bool IsComplete
		{
			get { return _changedLayer; }
		}
		
		#endregion
		#region Ctor
		
		public TaskChangeLayerCM(ClipMakerBotAI executorArg, ICameraAdapter cameraArg, List<IPointsManager> endManagersArg, int layerArg)
			: base(executorArg, cameraArg, endManagersArg)
		{
			_layer = layerArg;
			_changedLayer = false;
		}
		
		public override void Reset()
		{
			base.Reset();
			
			_changedLayer = false;
		}
		
		#endregion
		#region Methods

		protected override void ExecutionBase(BotGroupAI.SituationAI situationArg)
		{
			_executor.ThisVehicle.OwnLayer = _layer;
			Debug.LogError("Установили слой: " + _layer);
			_changedLayer = true;
		}

		#endregion
	}
}
