/*
 * Animation contract for robots: walking on/off and speed, fall start/end, weapon fire, death and
 * reset to default.
 */
using UnityEngine;

public abstract class BaseRobotAnimator : MonoBehaviour
{
	public abstract void MoveForwardOn();
	public abstract void MoveForwardOff();
	public abstract void SetMoveSpeed(float newSpeed);

	public abstract void StartFalling();
	public abstract void EndFalling();

	public abstract void WeaponUsing(WeaponWWR weaponForAnim);

	public abstract void Death();

	public abstract void ResetAllToDefault();
}
