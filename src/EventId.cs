/// <summary>
/// Events of the game's event bus (Dispatcher).
/// </summary>
public enum EventId
{
    /// <summary>
    /// Dispatcher sends an event to all as its int value, so None is 0, the default of an EventId,
    /// and inserting or reordering members changes those numbers.
    /// </summary>
    None,
    AfterHangarInit,
    AoeAverageDamagePerHit,
    BattleEnd,
    BattleStart,
    CachedBattleConsumableDestroyed,
    ChangeElementStateRequest,
    DroneActivated,
    GetTutorReward,
    HangarVehicleGeometryLoaded,
    MainTankAppeared,
    ModuleReceived,
    ModuleSelected,
    MyTankRespawned,
    OnStatTableChangeVisibility,
    /// <summary>
    /// GUIPager sends this with an EventInfo_U: index 0 is the closed page's name, null before the
    /// first page, and index 1 is the opened page's name.
    /// </summary>
    PageChanged,
    ProfileInfoLoadedFromServer,
    QualityLevelChanged,
    ServerDataReceived,
    StartBurstFireWithPositionAndWeaponId,
    TankHealthChanged,
    TankJoinedBattle,
    TankKilled,
    TankRespawned,
    TankShotMissed,
    TankTakesDamage,
    TargetAimed,
    TimerTick,
    VehicleInstalled,
    VehiclesUpgradesReceived,
    ZoomStateChanged
}
