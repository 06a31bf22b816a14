/*
 * Asset holding the tuning values for the energy block damage glow: the shader property name,
 * damage-drop boundaries, three intensity levels, fade speed, smoothing time and per-block-count
 * multipliers. EnergyBlockEffctController reads all of these.
 */
using UnityEngine;

namespace Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.EffectsController
{
	public class EnergyBlockEffectSettings : ScriptableObject
	{
		public string ParamName = "_RimMult";

		/// <summary>
		/// Fractions of maximum armor lost in one health change; a drop below the first uses the
		/// low level, below the second the middle level, otherwise the high level.
		/// </summary>
		public float FirstBoundaryDamagePercent = 0.1f;
		public float SecondBoundaryDamagePercent = 0.25f;

		[Header("При получении небольшого урона (< 10%)")]
		public float ParamLowFrame = 0.30f;

		[Header("При получении урона (10% - 25%)")]
		public float ParamMiddleFrame = 0.50f;

		[Header("Максимальная интенсивность")]
		public float ParamHiFrame = 0.80f;

		[Header("Скорость угасания")]
		public float ParamExtinctionForSecond = 0.5f;

		[Header("Время перехода в нужное состояние")]
		public float ParamChangingTime = 0.2f;

		[Header("Коэффициенты при разном кол-ве блоков")]
		[Tooltip("Коэффиуиенты НЕ влияют на скоростьугасания и время перехода в нужное состояние")]
		public float OneBlockCoeff = 0.75f;
		public float TwoBlocksCoeff = 0.85f;
		public float ThreeBlocksCoeff = 1f;
	}
}
