/*
 * Spawns ClipMaker bots for spawn points one at a time. Each SpawnWWR adds itself to the static
 * SpawnDispatcher in Start. On MainTankAppeared the dispatcher publishes the first spawner's
 * vehicle ID and layer in static fields and requests a bot. On TankJoinedBattle the current
 * spawner tries to attach the joining vehicle, and on success the next spawner's bot is requested.
 * On its unit's first respawn, a spawner moves that unit onto its own transform and binds points
 * to it.
 */
using System;
using System.Collections.Generic;
using ClipMaker;
using ClipMaker.Multiplayer;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace ClipMakerWWR
{
	public static class SpawnDispatcher
	{
		#region Static Fields
		
		/// <summary>
		/// Set from the current spawner in Spawn just before the bot is requested, then overwritten
		/// by the next spawner in turn; BotLayer below works the same way.
		/// </summary>
		public static int IDSpawnVehicle;
		public static int BotLayer;
		/// <summary>
		/// Position in _spawns of the spawner waiting for a vehicle; it only grows, so spawners get
		/// bots once each, in registration order.
		/// </summary>
		private static int _indexSpawner = 0;
        private static bool _beginedSpawn = false; 
		private static  List<SpawnWWR> _spawns;
		
		#endregion
		#region Global Properties
		
		public static bool EndedSpawn
		{
			get
			{
				if(_spawns.Count <= 0)
					return false;
				
				// E.g. with 3 spawners this turns true once the index reaches 3, after the third
				// successful attach.
				return (_indexSpawner > _spawns.Count - 1);
			}
		}		

		#endregion
		#region Ctor

        static SpawnDispatcher()
        {
	        _spawns = new List<SpawnWWR>();
           Dispatcher.Subscribe(EventId.MainTankAppeared, StartSpawn, 3);
           Dispatcher.Subscribe(EventId.TankJoinedBattle, NewVehicleRespawn, 3);
        }

		#endregion
		
		#region Static Methods
	        
        public static void AddSpawn(SpawnWWR spawnArg)
        {
            _spawns.Add(spawnArg);
        }
        
        private static void StartSpawn(EventId eid, EventInfo eventInfoArg)
		{
			// With no spawner registered yet the flag stays false, so a later MainTankAppeared
			// starts the spawning.
			if (_beginedSpawn || _spawns.Count == 0)
				return;
			Spawn();
			_beginedSpawn = true;
		}

        private static void NewVehicleRespawn(EventId eid, EventInfo eventInfoArg)
        {
            EventInfo_I data = eventInfoArg as EventInfo_I;

            if(data == null)
            {
                Debug.LogError("Не корректно переданны данные события");
                return;
            }

            int idVehicle = data.int1;
            
            // Once every spawner has been served, further joining vehicles are ignored.
            if (_indexSpawner > _spawns.Count - 1)
	            return;
            
            //если удалось запулить машину для текущего спавнера
            if (_spawns[_indexSpawner].AttachVehicle(idVehicle))
            {
	            // The index advances only on a successful attach, so a refused joining vehicle
	            // leaves the same spawner waiting for the next one.
	            _indexSpawner++;
	            if (_indexSpawner < _spawns.Count)
	            {
		            Spawn();
	            }
            }
        }

        /// <summary>
        /// async void: callers carry on before the bot is created; the next spawner is started only
        /// from NewVehicleRespawn, so bots are requested one after another.
        /// </summary>
        private static async void Spawn()
        {
	        var spawner = _spawns[_indexSpawner];

	        IDSpawnVehicle = spawner.VehicleID;
	        BotLayer = spawner.BotLayer;

	        await BotDispatcher.Instance.CreateBotForCurrentProject();
        }
        

		#endregion
	}
	
	public class SpawnWWR : Spawn<VehicleController>
	{
		#region Fields Inspector

		[SerializeField] private BotLayer _botLayer;

		#endregion
		#region Fields
		
		private const int CHEATER_BOT_ROOM_LEVEL = 5;
		
		private const int DEFAULT_BOT_ID = 900;

		private ClipMakerBotAI _botAI = null;
		private Transform _transform = null;
		private bool _attachedVehicle = false;
		/// <summary>
		/// Set in Start and cleared after the first handled respawn, so the unit is placed at this
		/// spawn point only once.
		/// </summary>
		private bool _firstRespawn = false;

		#endregion
		#region Global Properties
		
		public bool AttachedVehicle
		{
			get { return _attachedVehicle; }
		}

		public int BotLayer
		{
			get { return _botLayer.GetValue(); }
		}

		#endregion

		public void Start()
		{
			SpawnDispatcher.AddSpawn(this);
			_transform = transform;
			_attachedVehicle = false;
			Dispatcher.Subscribe(EventId.TankRespawned, Respawn, 3);
			_firstRespawn = true;
		}

		#region Methods
		
		public bool AttachVehicle(int idVehicleArg)
		{
			VehicleController vehicle = BattleController.allVehicles[idVehicleArg];
			if(vehicle == null || !vehicle.IsBot)
				return false;
			
			_botAI = vehicle.BotAI as ClipMakerBotAI;
			if(_botAI == null)
			{
				Debug.LogError("_botAI == null");
				return false;
			}
			
			_unit = vehicle;
			_botAI.Spawner = this;

			_attachedVehicle = true;

			_unit.BodykitController.DrawCamouflage(_camouflageID);
			_unit.BodykitController.DrawDecal(_stickerID);
			
			return true;
		}
		
		protected void Respawn(EventId eid, EventInfo eventInfoArg)
		{
			EventInfo_I data = eventInfoArg as EventInfo_I;

			if(data == null)
			{
				Debug.LogError("Не корректно переданны данные события");
				return;
			}

			// Acts only on the first respawn of this spawner's own attached unit, matched by
			// player ID.
			if(_firstRespawn && _attachedVehicle && data.int1 == _unit.data.playerId)
			{
				_firstRespawn = false;
				_unit.transform.position = _transform.position;
				_unit.transform.rotation = _transform.rotation;
			
				BindPointsToVehicle();
			}
		}

		protected override void FillBindingParams()
		{
			_bindingsParams.Clear();
			
			_bindingsParams.Add("BodyCustom", new BindingParams("BodyCustom", _unit.Body, false));
			_bindingsParams.Add("CannonCustom", new BindingParams("CannonCustom", _unit.Turret, false));
			_bindingsParams.Add("ToBodyCenter", new BindingParams("ToBodyCenter", _unit.Body, true));
			_bindingsParams.Add("ToTurretCenter", new BindingParams("ToTurretCenter", _unit.Turret, true));
			_bindingsParams.Add("ToCannonEnd", new BindingParams("ToCannonEnd", _unit.CannonEnd, true));
			_bindingsParams.Add("ToCannonStart", new BindingParams("ToCannonStart", _unit.ShotPoint, true));
		}
		

		#endregion
	}
}
