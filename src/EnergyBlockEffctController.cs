/*
 * Makes the energy blocks glow when the vehicle takes armor damage. It writes a float shader
 * property on the second material of each listed mesh renderer. When this vehicle's player joins a
 * battle, Init counts the blue energy blocks in the bodykit and scales the low, middle and high
 * intensity levels by the matching multiplier. Each health change for that player raises or resets
 * a target intensity, depending on how large the armor drop was. Every Update lowers the target at
 * the fade rate, clamps it between 0 and the scaled high level, and eases the current value toward
 * it with SmoothDamp before writing it to the renderers.
 */
using Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.EffectsController;
using Bodykits;
using UnityEngine;

public class EnergyBlockEffctController : MonoBehaviour
{
	[SerializeField]
	private EnergyBlockEffectSettings _energyBlockEffectSettings;

	[Space(30)]
	[SerializeField]
	private VehicleController _vehicle;

	[SerializeField]
	private MeshRenderer[] _meshRenderersForFinding;

	private float _paramLowFrameWithCoeff;
	private float _paramMiddleFrameWithCoeff;
	private float _paramHiFrameWithCoeff;

	/// <summary>
	/// Current value written to the materials each frame.
	/// </summary>
	private float _param;
	/// <summary>
	/// Target value; raised by damage and lowered by fading.
	/// </summary>
	private float _needParam;

	private float _refForSmooth;

	/// <summary>
	/// Starts at 1 (full armor), so the first damage is measured from full health.
	/// </summary>
	private float _lastAppliedHpFraction = 1f;

	#region MonoBehaviour

	private void Awake()
	{
		// Subscriptions last from Awake to OnDestroy, so events still arrive while the component
		// is disabled.
		Dispatcher.Subscribe(EventId.TankHealthChanged, OnTankHealthChanged);
		Dispatcher.Subscribe(EventId.TankJoinedBattle, OnTankJoinedBattle);
	}

	private void Update()
	{
		_needParam -= _energyBlockEffectSettings.ParamExtinctionForSecond * Time.deltaTime;
		// Before Init runs the scaled high level is 0, so the clamp holds the target, and with it
		// the glow, at 0.
		_needParam = Mathf.Clamp(_needParam, 0, _paramHiFrameWithCoeff);

		// _refForSmooth carries SmoothDamp's velocity between frames, so it must persist in a
		// field.
		_param = Mathf.SmoothDamp(_param, _needParam, ref _refForSmooth, _energyBlockEffectSettings.ParamChangingTime);
		ApplyParametr();
	}

	private void OnEnable()
	{
		// A re-enabled object starts unlit; the SmoothDamp velocity is not reset.
		_param = 0f;
		_needParam = 0f;
	}

	#region DeInit

	private void OnDestroy()
	{
		Dispatcher.Unsubscribe(EventId.TankHealthChanged, OnTankHealthChanged);
		Dispatcher.Unsubscribe(EventId.TankJoinedBattle, OnTankJoinedBattle);
	}

	#endregion

	private void OnValidate()
	{
		// Editor-time fill of _vehicle and the renderer list.
		FindAllRenderers();
	}

	#endregion

	private void OnTankJoinedBattle(EventId id, EventInfo ei)
	{
		var data = (EventInfo_I)ei;

		var joinedPlayerId = data.int1;

		// Join events for other players are ignored.
		if (joinedPlayerId != _vehicle.data.playerId)
		{
			return;
		}

		Init();
	}

	private void Init()
	{
		if (!_vehicle)
		{
			_vehicle = GetComponent<VehicleController>();
		}
		if (!_vehicle)
		{
			_vehicle = GetComponentInParent<VehicleController>();
		}

		var blocksQuantity = CountArmorBlockQuantity();

		// Counts come from CountArmorBlockQuantity: 1 is a center block only, 2 side blocks only,
		// 3 both; 0 uses a multiplier of 0, so the glow never lights.
		switch (blocksQuantity)
		{
			case 1:
				ApplyCoeffToValues(_energyBlockEffectSettings.OneBlockCoeff);
				break;
			case 2:
				ApplyCoeffToValues(_energyBlockEffectSettings.TwoBlocksCoeff);
				break;
			case 3:
				ApplyCoeffToValues(_energyBlockEffectSettings.ThreeBlocksCoeff);
				break;
			default:
				ApplyCoeffToValues(0f);
				break;
		}
	}

	private int CountArmorBlockQuantity()
	{
		var blocksQuantity = 0;

		var energyKit = _vehicle.BodykitController.BlocksKitContainer.GetBlocksKitByDecalId(_vehicle.data.decalId);

		// A blue center block (big or small) counts once.
		if (energyKit.blockInCenter == EnergyBlockType.BigBlue || energyKit.blockInCenter == EnergyBlockType.SmallBlue)
		{
			blocksQuantity++;
		}

		if (energyKit.blocksOnSides == EnergyBlockType.BigBlue || energyKit.blocksOnSides == EnergyBlockType.SmallBlue)
		{
			// Blue side blocks count as two.
			blocksQuantity += 2;
		}
		
		return blocksQuantity;
	}

	private void ApplyCoeffToValues(float actualCoeff)
	{
		_paramLowFrameWithCoeff = _energyBlockEffectSettings.ParamLowFrame * actualCoeff;
		_paramMiddleFrameWithCoeff = _energyBlockEffectSettings.ParamMiddleFrame * actualCoeff;
		// Example: ParamHiFrame 0.80 with OneBlockCoeff 0.75 gives a high level of 0.60.
		_paramHiFrameWithCoeff = _energyBlockEffectSettings.ParamHiFrame * actualCoeff;
	}

	private void ApplyParametr()
	{
		foreach (var rendererForFinding in _meshRenderersForFinding)
		{
			// Renderers with fewer than two materials are skipped and logged on every frame.
			if (rendererForFinding.materials.Length < 2)
			{
				Debug.LogError(
					$"Нет второго материала у объекта с рендерером {rendererForFinding.transform.gameObject.name}");
				continue;
			}

			// Uses materials rather than sharedMaterials, so Unity applies the change to this
			// renderer's own material instances.
			rendererForFinding.materials[1].SetFloat(_energyBlockEffectSettings.ParamName, _param);
		}
	}

	private void OnTankHealthChanged(EventId id, EventInfo ei)
	{
		var data = (EventInfo_II)ei;

		var changedHealthId = data.int1;

		if (changedHealthId != _vehicle.data.playerId)
		{
			return;
		}

		// Fraction of armor left; e.g. 300 of 400 gives 0.75.
		var currentHpFraction = (float)_vehicle.Armor / _vehicle.MaxArmor;

		if (currentHpFraction > _lastAppliedHpFraction)
		{
			// Any healing clears the target at once.
			_needParam = 0f;
		} else if (currentHpFraction < _lastAppliedHpFraction)
		{
			//damage
			var droppedHpFraction = _lastAppliedHpFraction - currentHpFraction;

			// Example with multiplier 1: a drop of 0.05 adds 0.30, so small hits stack; a drop of
			// 0.15 sets 0.50; a drop of 0.30 sets 0.80. A later clamp limits stacking.
			if (droppedHpFraction < _energyBlockEffectSettings.FirstBoundaryDamagePercent)
			{
				_needParam += _paramLowFrameWithCoeff;
			} else if (droppedHpFraction < _energyBlockEffectSettings.SecondBoundaryDamagePercent)
			{
				_needParam = _paramMiddleFrameWithCoeff;
			} else
			{
				_needParam = _paramHiFrameWithCoeff;
			}
		}

		// Stored even on healing, so the next drop is measured from the newest value.
		_lastAppliedHpFraction = currentHpFraction;
	}

	private void FindAllRenderers()
	{
		if (!_vehicle)
		{
			_vehicle = GetComponent<VehicleController>();
		}
		if (!_vehicle)
		{
			_vehicle = GetComponentInParent<VehicleController>();
		}

		if (!_vehicle)
		{
			return;
		}

		// An empty list is filled from all child MeshRenderers of the vehicle; a hand-filled list
		// is kept.
		if (_meshRenderersForFinding == null || _meshRenderersForFinding.Length == 0)
		{
			var meshRenderers = new System.Collections.Generic.List<MeshRenderer>();

			foreach (var meshRenderer in _vehicle.GetComponentsInChildren<MeshRenderer>())
			{
				meshRenderers.Add(meshRenderer);
			}

			_meshRenderersForFinding = meshRenderers.ToArray();
		}
	}
}
