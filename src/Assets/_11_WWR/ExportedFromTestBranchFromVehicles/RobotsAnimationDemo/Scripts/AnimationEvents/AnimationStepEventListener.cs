/*
 * Gives each leg its own step particle effect and plays a step sound when an animation reports a
 * footstep. Awake places one instance of the shared StepEffect prefab under every LegBases
 * transform and wraps its ParticleSystem in a cooldown player. The leg id from FootStepAnimEvent
 * selects both the player and the leg transform by array index. The sound, chosen from the library
 * by the inherited vehicle class, plays only when the effect actually started.
 */
using Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.Sounds;
using UnityEngine;

namespace Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.AnimationEvents
{
	public class AnimationStepEventListener : CompenentWitVehicleClassSpecification
	{
		[Header("Эффект одинаковый для всех ног")]
		[SerializeField]
		private GameObject StepEffect;

		[SerializeField]
		private StepSoundLibrary _stepSoundLibrary;

		[Header("Порядок имеет значение !!!")]
		[Tooltip("Id ноги из события о шаге будет сопоставлен с положением в массиве")]
		[SerializeField]
		private Transform[] LegBases;

		private IEffectPlayerWithCallingCd[] _stepEffectPlayersWithCallingCd;

		#region MonoBehaviour

		private void Awake()
		{
			// One slot per leg, in the same order as LegBases, so event leg ids line up with both
			// arrays.
			_stepEffectPlayersWithCallingCd = new IEffectPlayerWithCallingCd[LegBases.Length];
			for (var i = 0; i < _stepEffectPlayersWithCallingCd.Length; i++)
			{
				var effectObject = Instantiate(StepEffect, LegBases[i]);
				var effect = effectObject.GetComponent<ParticleSystem>();
				if (effect == null)
				{
					Debug.LogError("StepEffect не является эффектом !!! (GetComponent<ParticleSystem>() == null)");
					_stepEffectPlayersWithCallingCd[i] = null;
					// The unusable instance is removed and its slot stays null.
					Destroy(effectObject);
				} else
				{
					_stepEffectPlayersWithCallingCd[i] = new EffectPlayerWithCallingCd(effect);
				}
			}
		}

		#endregion

		#region AnimationFunctions

		/// <summary>
		/// wrotten in animation event
		/// </summary>
		public void FootStepAnimEvent(int legId)
		{
			// legId must be a valid index into LegBases; a call inside the cooldown returns false,
			// so no sound plays either.
			var isPlaying = _stepEffectPlayersWithCallingCd[legId].PlayStepEffect();
			
			if (isPlaying)
			{
				AudioDispatcher.PlayClipAtPosition(_stepSoundLibrary.GetClipForPlayingByVehicleClass(_class), LegBases[legId].position);
			}
		}

		#endregion
	}
}
