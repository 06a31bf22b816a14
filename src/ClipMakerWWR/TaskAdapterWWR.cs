using ClipMaker;
using ClipMaker.Multiplayer;
using UnityEngine;

namespace ClipMakerWWR
{
    /// <summary>
    /// Base for the WWR actions; resolves the executor vehicle from a spawner object.
    /// </summary>
    public class TaskAdapterWWR : TaskAdapter<VehicleController>
    {
        #region Methods
        
        public override string GetName ()
        {
            return string.Empty;
        }
        
		/// <summary>
		/// A vehicle resolved directly by the base is returned; otherwise the spawner's Unit is.
		/// With no SpawnWWR on the object, GetComponent gives null and reading Unit throws.
		/// </summary>
		protected override VehicleController ConvertExecutor(GameObject executorArg)
        {
			VehicleController ctrl = base.ConvertExecutor(executorArg);

			// Null input gives null, but only after the base call has already run.
			if (executorArg == null)
				return null;
						
			if(ctrl == null )
			{
				SpawnWWR spawner = executorArg.GetComponent<SpawnWWR>();
				return spawner.Unit;		
			}
			else
				return ctrl;
				
		}
        #endregion
    }
}
