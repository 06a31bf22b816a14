using System.Threading.Tasks;
using ClipMakerWWR;
using UnityEngine;

namespace ClipMaker.Multiplayer
{
    /// <summary>
    /// Brings bots into the room for the clip: each is this project's bot robot, of the vehicle and on
    /// the layer the spawn dispatcher has chosen, instantiated by this client as the room's master. It
    /// joins the battle (TankJoinedBattle) while it is instantiated.
    /// </summary>
    public class BotDispatcher
    {
        /// <summary>
        /// The bot robot prefab of this project
        /// </summary>
        private const string BOT_PREFAB = "RobotBot";

        /// <summary>
        /// Bots take the first free player id from here on
        /// </summary>
        private const int FIRST_BOT_ID = 900;

        private static BotDispatcher _instance;

        public static BotDispatcher Instance
        {
            get
            {
                return _instance ?? (_instance = new BotDispatcher());
            }
        }

        public Task CreateBotForCurrentProject()
        {
            // Read before the bot joins: its joining already asks for the next spawner's bot.
            int vehicleId = SpawnDispatcher.IDSpawnVehicle;
            int layer = SpawnDispatcher.BotLayer;

            int playerId = FIRST_BOT_ID;
            while (BattleController.allVehicles.ContainsKey(playerId))
            {
                playerId++;
            }

            var data = new BotInstantiationData { Data = new VehicleData { playerId = playerId }, BotBehaviour = new BotBehaviour() };
            VehicleController bot = PhotonNetwork.Instantiate(BOT_PREFAB, Vector3.zero, Quaternion.identity, 0, new object[] { data })
                .GetComponent<VehicleController>();
            bot.id = vehicleId;
            bot.OwnLayer = layer;
            return Task.CompletedTask;
        }
    }
}
