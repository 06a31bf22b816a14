/*
 * Maps the robot animation contract onto one Animator: the Walk integer and WalkSpeed float for
 * movement, the Fall and JetPackEnd triggers for falling, a Death trigger, and a direct jump to
 * the IDLE state for reset. Weapon use fires a Fire_Big trigger with a hand suffix. Claw and head
 * weapons, and weapons of type None or Machinegun, fire nothing. Falling turns root motion off
 * until EndFalling turns it back on.
 */
using UnityEngine;

public class StandartRobotAnimator : BaseRobotAnimator
{
	[Header("Основной аниматор для вызова всего")]
	[SerializeField]
	protected Animator MainAnimator;

	#region MoveAnimCalls

	public override void MoveForwardOn()
	{
		MainAnimator.SetInteger("Walk", 1);
	}

	public override void MoveForwardOff()
	{
		MainAnimator.SetInteger("Walk", 0);
	}

	public override void SetMoveSpeed(float newSpeed)
	{
		MainAnimator.SetFloat("WalkSpeed", newSpeed);
	}

	#endregion

	#region FallAnimCalls

	public override void StartFalling()
	{
		// Root motion is off during the fall so the clip does not move the object itself.
		MainAnimator.applyRootMotion = false;
		MainAnimator.SetTrigger("Fall");
	}

	public override void EndFalling()
	{
		MainAnimator.SetTrigger("JetPackEnd");
		MainAnimator.applyRootMotion = true;
	}

	#endregion

	public override void WeaponUsing(WeaponWWR weaponForAnim)
	{
		var animTriggerKey = GetAnimatorTriggerKeyByWeapon(weaponForAnim);
		if (animTriggerKey != null)
		{
			MainAnimator.SetTrigger(animTriggerKey);
		}
	}

	public override void Death()
	{
		// Death is the only call here that tolerates a missing Animator.
		if (!MainAnimator)
		{
			return;
		}
		MainAnimator.SetTrigger("Death");
	}

	public override void ResetAllToDefault()
	{
		MainAnimator.Play("IDLE");
	}

	/// <summary>
	/// Returns null when no trigger applies; WeaponUsing then sets nothing.
	/// </summary>
	private string GetAnimatorTriggerKeyByWeapon(WeaponWWR weaponForAnim)
	{
		if (weaponForAnim.hand == WeaponHand.Claw || weaponForAnim.hand == WeaponHand.Head)
		{
			return null;
		}

		switch (weaponForAnim.type)
		{
			case UsualWeaponTypes.None:
			case UsualWeaponTypes.Machinegun:
				return null;

			default:

				var stringKey = "Fire_Big";

				// Example: a Left-hand weapon of another type gives Fire_Big_L, Right gives
				// Fire_Big_R, and any other hand gives plain Fire_Big.
				switch (weaponForAnim.hand)
				{
					case WeaponHand.Left:
						stringKey += "_L";
						break;
					case WeaponHand.Right:
						stringKey += "_R";
						break;
				}

				return stringKey;
		}
	}
}
