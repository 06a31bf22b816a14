/*
 * Drops a disabled turret to the ground. On entry it stops its coroutines, plays the disabling
 * sound and picks a random tumble axis. Each update then moves it down with growing speed and
 * spins it. When it reaches the ground point it stops the sound and calls Death.
 */
using System.Threading.Tasks;
using UnityEngine;

public class BattleTurret_Offline : BaseBattleTurretState
{
    private Vector3 fallingRotEuler;
	private Vector3 groundPosition;
	/// <summary>
	/// Nothing resets this value, so it starts at zero for each new instance and grows by
	/// FallingAcceleration times the frame time.
	/// </summary>
	private float fallingSpeed;
	private Transform transform;

    public BattleTurret_Offline(Battle.AI.StateMachines.IStateMachineController<BattleDroneEnemySearching.BattleTurretStates> stateMachineController, BattleDroneEnemySearching.IBattleTurret battleTurret)
          :base(stateMachineController,battleTurret)
    {
    }

    public override string Name { get { return "Offline"; } }

    public override void OnEnter(Battle.AI.StateMachines.IState prevState)
    {
        transform = BattleTurret.TurretTransform;
		fallingRotEuler = UnityEngine.Random.onUnitSphere;
        groundPosition = GetGround();

        BattleTurret.StopAllCoroutine();

        AudioDispatcher.PlayClipAtPosition ( BattleTurret.DisablingSound, transform);
    }

    public async override Task UpdateState()
    {
	    transform.position = Vector3.MoveTowards(transform.position,groundPosition,fallingSpeed*Time.deltaTime);
	    // The spin rate is tied to fallingSpeed and multiplied by 10, so the turret tumbles faster
	    // as it falls.
	    transform.Rotate (fallingRotEuler * Time.deltaTime * fallingSpeed * 10f, Space.World);
	    fallingSpeed += (BattleTurret.FallingAcceleration * Time.deltaTime);
	    // MoveTowards never overshoots its target, so the position eventually equals
	    // groundPosition and this check is reached.
	    if (transform.position == groundPosition) {
		    AudioDispatcher.Stop (BattleTurret.DisablingSound);
		    BattleTurret.Death ();
	    }
    }

	private Vector3 GetGround()
	{
		RaycastHit hit;
		// Casts 20 units downward against HitMask. If nothing is hit, the turret falls to a point
		// 20 units below its current position.
		if (!Physics.Raycast(BattleTurret.TurretTransform.position, Vector3.down, out hit, 20f, BattleController.HitMask))
			return BattleTurret.TurretTransform.position + Vector3.down * 20f;

		return hit.point;
	}
}
