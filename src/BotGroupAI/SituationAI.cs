/*
 * A snapshot of the battlefield from one team's side: its own base position, the positions of
 * every other team's base, and a list of known enemies. Tasks receive it in UnitTaskAI.Execution
 * and may downcast it to a richer subclass, which is why the properties and Clone are virtual.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace BotGroupAI
{
    public class SituationAI
    {
        protected int _teamID;
        protected List<Vector3> _basesEnemy;
        protected Vector3 _baseFriends;
        protected List<ICombatPotential> _enemies;

        /// <summary>
        /// Every dictionary entry whose key differs from teamIDArg counts as an enemy base, and the
        /// entry keyed by teamIDArg becomes the friendly base. If there is no such entry,
        /// BaseFriends stays Vector3.zero. A null dictionary leaves both lists empty.
        /// </summary>
        public SituationAI(int teamIDArg, Dictionary<int, Vector3> basesArg)
        {
            _teamID = teamIDArg;
            _basesEnemy = new List<Vector3>();
            _enemies = new List<ICombatPotential>();
            if (basesArg == null)
            {
                return;
            }
            foreach (KeyValuePair<int, Vector3> item in basesArg)
            {
                if (item.Key != _teamID)
                {
                    _basesEnemy.Add(item.Value);
                }
                else
                {
                    _baseFriends = item.Value;
                }
            }
        }

        /// <summary>
        /// Keeps a reference to basesEnemyArg, so later changes to that list show up here.
        /// </summary>
        public SituationAI(int teamIDArg, List<Vector3> basesEnemyArg, Vector3 baseFriendsArg)
        {
            _teamID = teamIDArg;
            if (basesEnemyArg == null)
            {
                Debug.LogError("Отсутствуют базы врага");
                return;
            }
            _basesEnemy = basesEnemyArg;
            _baseFriends = baseFriendsArg;
            _enemies = new List<ICombatPotential>();
        }

        public virtual int TeamID
        {
            get
            {
                return _teamID;
            }
        }

        public virtual List<Vector3> BasesEnemy
        {
            get
            {
                return _basesEnemy;
            }
        }

        public virtual Vector3 BaseFriends
        {
            get
            {
                return _baseFriends;
            }
        }

        public virtual List<ICombatPotential> Enemies
        {
            get
            {
                return _enemies;
            }
            set
            {
                _enemies = value;
            }
        }

        /// <summary>
        /// The copy shares the same enemy-base list and starts with an empty Enemies list, because
        /// the enemies are not passed on.
        /// </summary>
        public virtual SituationAI Clone()
        {
            return new SituationAI(_teamID, _basesEnemy, _baseFriends);
        }

        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendLine("TeamID: " + _teamID + ";");
            stringBuilder.AppendLine("FriendBase: " + _baseFriends.ToString());
            stringBuilder.AppendLine("BasesEnemy: ");
            foreach (Vector3 baseEnemy in _basesEnemy)
            {
                stringBuilder.AppendLine(baseEnemy.ToString());
            }
            return stringBuilder.ToString();
        }
    }
}
