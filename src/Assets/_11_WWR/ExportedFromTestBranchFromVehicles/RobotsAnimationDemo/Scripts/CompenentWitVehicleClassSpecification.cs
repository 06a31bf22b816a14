/*
 * In the editor, fills _class from a VehicleController on this object or a parent, but only while
 * it is still VehicleClass.None. A value that is already set is never overwritten. Subclasses read
 * _class at runtime.
 */
using UnityEngine;

namespace Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts
{
	public class CompenentWitVehicleClassSpecification : MonoBehaviour
	{
		[SerializeField]
		protected VehicleClass _class;

		#region MonoBehaviour

		private void OnValidate()
		{
			if (_class == VehicleClass.None)
			{
				var vehicleComponent = GetComponent<VehicleController>();
				if (vehicleComponent == null)
				{
					vehicleComponent = GetComponentInParent<VehicleController>();
				}
				if (vehicleComponent == null)
				{
					Debug.LogError("Component AnimationStepEventListener need VehicleController on this or parent(s) object(s)");
					return;
				}

				_class = vehicleComponent.VehicleClass;
			}
		}

		#endregion
	}
}
