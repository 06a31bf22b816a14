/*
 * Attaches a timed shield battle item to its owner's vehicle, plays its sounds only on the owning
 * client, and removes it when its duration runs out or the owner's vehicle is killed.
 * OnPhotonInstantiate parents the shield, schedules Disappearing after consumableInfo.duration and
 * subscribes to TankKilled. Disappearing hides the object, reports it through
 * CachedBattleConsumableDestroyed and, on the owning client, destroys it across the network, after
 * which OnDestroy unsubscribes.
 */
using Battle.VehicleControllers;
using UnityEngine;

namespace Consumables.BattleItems
{
	public class ShieldIT : BattleItem
	{
		public AudioClip shieldOnSound;

		public AudioClip shieldWorkSound;

		public AudioClip shieldOffSound;

		private TankControllerIT ownerAsControllerIT;

		public override void OnPhotonInstantiate(PhotonMessageInfo info)
		{
			base.OnPhotonInstantiate(info);
			// Keeps a cast already made; otherwise casts the owner, which gives null for other
			// controller types and sends the shield to owner.Body.
			ownerAsControllerIT = ownerAsControllerIT ?? (owner as TankControllerIT);
			if (ownerAsControllerIT != null && ownerAsControllerIT.MiddleBottomPoint != null)
			{
				base.transform.SetParent(ownerAsControllerIT.MiddleBottomPoint);
			}
			else
			{
				base.transform.SetParent(owner.Body);
			}
			// Reset after parenting so the shield sits exactly at the attach point with no
			// leftover offset, rotation or scale.
			base.transform.localPosition = Vector3.zero;
			base.transform.localRotation = Quaternion.identity;
			base.transform.localScale = Vector3.one;
			base.gameObject.SetActive(value: true);
			if (photonView.isMine)
			{
				AudioDispatcher.PlayClipAtPosition(shieldOnSound, base.transform);
				AudioDispatcher.PlayClipAtPosition(shieldWorkSound, 1f, base.transform, loop: true);
			}
			Invoke("Disappearing", consumableInfo.duration);
			Dispatcher.Subscribe(EventId.TankKilled, OnVehicleKilled, 3);
		}

		private void OnDestroy()
		{
			Dispatcher.Unsubscribe(EventId.TankKilled, OnVehicleKilled);
			Dispatcher.Send(EventId.CachedBattleConsumableDestroyed, new EventInfo_I(photonView.viewID));
		}

		private void OnVehicleKilled(EventId id, EventInfo ei)
		{
			// The killed player's id is read from int1 of an EventInfo_III.
			int playerId = (ei as EventInfo_III).int1;
			if (playerId == owner.data.playerId)
			{
				Disappearing();
			}
		}

		private void Disappearing()
		{
			if (photonView.isMine)
			{
				AudioDispatcher.PlayClipAtPosition(shieldOffSound, base.transform.position);
			}
			base.gameObject.SetActive(value: false);
			Dispatcher.Send(EventId.CachedBattleConsumableDestroyed, new EventInfo_I(photonView.viewID));
			if (photonView.isMine)
			{
				PhotonNetwork.Destroy(base.gameObject);
			}
		}
	}
}
