/*
 * Scores a candidate vehicle for a turret by turning one vehicle property into a float. Each
 * subclass reads a different property, and the owner turret is kept only for strategies that need
 * its position.
 */
namespace BattleDroneEnemySearching
{
	using UnityEngine;
	using System;
	using Rnd = UnityEngine.Random;
	using Random = System.Random;

    public abstract class SearchStrategy
    {
		protected BattleTurretMono owner;

        public abstract float GetSuitability(VehicleController vehicle);

        protected SearchStrategy(BattleTurretMono owner)
        {
			this.owner = owner;
        }
    }

    public class NearestEnemy : SearchStrategy
    {
        public NearestEnemy(BattleTurretMono owner)
            : base(owner)
        {
        }

        public override float GetSuitability(VehicleController vehicle)
        {
            // Uses the negated squared distance, which ranks vehicles in the same order as true
            // distance without a square root. Closer vehicles score higher: 3 units away gives -9,
            // and 5 units away gives -25.
            return -(owner.transform.position - vehicle.transform.position).sqrMagnitude;
        }
    }

    public class MostDamagedEnemy : SearchStrategy
    {
        public MostDamagedEnemy(BattleTurretMono owner)
            :base(owner)
        {
        }

        public override float GetSuitability(VehicleController vehicle)
        {
            // Negating armor makes lower armor score higher: armor 20 gives -20, which beats armor
            // 80 at -80.
            return -vehicle.Armor;
        }
    }

    public class LeastDamagedEnemy : SearchStrategy
	{
		public LeastDamagedEnemy(BattleTurretMono owner)
			:base(owner)
		{
		}

		public override float GetSuitability(VehicleController vehicle)
		{
			return vehicle.Armor;
		}
	}

	public class StrongestEnemy : SearchStrategy
	{
		public StrongestEnemy(BattleTurretMono owner)
			:base(owner)
		{
		}

		public override float GetSuitability(VehicleController vehicle)
		{
			return vehicle.Attack;
		}
	}

}
