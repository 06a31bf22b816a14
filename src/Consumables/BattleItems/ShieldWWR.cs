/*
 * Shows a shield battle item on a robot and animates it in and out, using whichever of two
 * ShieldAnimator variants the quality cutter leaves active. OnPhotonInstantiate attaches the
 * shield to the robot's shield point and sizes it. It raises a flag that Update turns into the
 * appearing animation, plays sounds on the owning client and schedules Disappearing after
 * consumableInfo.duration. Disappearing raises the disappearing flag and schedules DestroyShield
 * after the same _appearingTime, so the slice-out animation can run before the object is hidden. A
 * kill of the owner's vehicle calls DestroyShield directly, with no fade-out.
 */
using System;
using Battle.VehicleControllers;
using UnityEngine;

namespace Consumables.BattleItems
{
public class ShieldWWR : BattleItem
{
   [SerializeField]
   private AudioClip _shieldOnSound;
   [SerializeField]
   private AudioClip _shieldWorkSound;
   [SerializeField]
   private AudioClip _shieldOffSound;
   [SerializeField]
   private float _appearingTime;
   [SerializeField]
   private QualityCutter2 _shieldsQualityCutter;
   [SerializeField]
   private ShieldAnimator _highQualityShield;
   [SerializeField]
   private ShieldAnimator _lowQualityShield;
   
   /// <summary>
   /// Set by the spawn and timeout paths and consumed by Update. Each flag is cleared before its
   /// animation is awaited, so each animation starts only once.
   /// </summary>
   private bool _isNeedPlayAppearing;
   private bool _isNeedPlayDisappearing;
   private ShieldAnimator _activeShield;
   
	public override void OnPhotonInstantiate(PhotonMessageInfo info)
	{
		base.OnPhotonInstantiate(info);
		// Runs before the check below, which needs exactly one of the two variants active and
		// throws if both or neither are.
		_shieldsQualityCutter.CheckAndRepaintAll();
		if (_highQualityShield.gameObject.activeSelf == _lowQualityShield.gameObject.activeSelf)
			throw new Exception("Оба щита не могут быть одновременно активными или не активны");
		
		_activeShield = _highQualityShield.gameObject.activeSelf ? _highQualityShield : _lowQualityShield;
		
		var robotController = owner as RobotController;
		// Catches owners that are not a RobotController, since the cast above gives null for them.
		if (Equals(robotController, null))
			throw new Exception("Этот щит может работать только в паре с контроллером робота");
		
		transform.SetParent(robotController.InfoAboutShieldPoint.ShieldPoint.transform);
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
		transform.localScale = Vector3.one;
		// Only the chosen variant takes the robot's ShieldSize; the parent transform keeps unit
		// scale.
		_activeShield.transform.localScale = robotController.InfoAboutShieldPoint.ShieldSize;

		_isNeedPlayAppearing = true;
		
		if (photonView.isMine)
		{
			AudioDispatcher.PlayClipAtPosition(_shieldOnSound, transform);
			AudioDispatcher.PlayClipAtPosition(_shieldWorkSound, 1f, transform, true);
		}
		Invoke("Disappearing", consumableInfo.duration);
		Dispatcher.Subscribe(EventId.TankKilled, new Dispatcher.EventSubscribeHandler(OnVehicleKilled), 3);
	}

	private async void Update()
	{
		if (_isNeedPlayAppearing)
		{
			_isNeedPlayAppearing = false;
			await _activeShield.AnimateAppearing(_appearingTime);
		}

		if (_isNeedPlayDisappearing)
		{
			_isNeedPlayDisappearing = false;
			await _activeShield.AnimateDisappearing(_appearingTime);
		}
	}

	private void OnDestroy()
	{
		Dispatcher.Unsubscribe(EventId.TankKilled, OnVehicleKilled);
		Dispatcher.Send(EventId.CachedBattleConsumableDestroyed, new EventInfo_I(photonView.viewID), Dispatcher.EventTargetType.Local, 0);
	}

	private void OnVehicleKilled(EventId id, EventInfo ei)
	{
		var playerId = (ei as EventInfo_III).int1;
		if (playerId == owner.data.playerId)
			DestroyShield();
	}

	private void Disappearing()
	{
		if (photonView.isMine)
			AudioDispatcher.PlayClipAtPosition(this._shieldOffSound, transform.position);
		
		_isNeedPlayDisappearing = true;
		// The delay matches the disappearing animation's length, so the shield is hidden only
		// after the slice-out finishes.
		Invoke("DestroyShield", this._appearingTime);
	}

	private void DestroyShield()
	{
		gameObject.SetActive(false);
		Dispatcher.Send(EventId.CachedBattleConsumableDestroyed, new EventInfo_I(photonView.viewID), Dispatcher.EventTargetType.Local, 0);
		if (photonView.isMine)
			PhotonNetwork.Destroy(gameObject);
	}
}
}
