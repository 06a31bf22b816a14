/*
 * Loads and places the 3D model of one vehicle in the hangar while its object is enabled, and
 * removes it when it is disabled. Loading is asynchronous, so a counter, geometryLoadNumber, is
 * bumped by every load and unload. Each awaited step compares it with the value captured at the
 * start, so a stale load stops instead of placing geometry. After instantiation the model is
 * centred or aligned depending on the game. Then camera parameters, bodykit, camouflage, decal and
 * quality materials are applied, and a loaded event is sent.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AssetBundles;
using UnityEngine;

public class HangarVehicle : MonoBehaviour
{
    private const string COMING_SOON_NAME = "Vehicle_ComingSoon";
    private const string VEHICLE_POINT = "VehiclePoint";
    private const string HANGAR_POINT = "HangarPoint";
    /// <summary>
    /// Replaced by the one found in the loaded prefab; assigning through CamParams notifies
    /// CamParamsLoaded listeners.
    /// </summary>
    [SerializeField] private HangarVehicleCamParams camParams;

    /// <summary>
    /// Remembers that the scene lookup found no vehicle point, so GetVehiclePoint does not search
    /// again.
    /// </summary>
    private bool isNoVehiclePoint;
    private Transform vehiclePoint;
    private CancellationTokenSource cts;
    private Task changingVehicleMaterialTask;
    private GameObject bodyMesh;
    /// <summary>
    /// Generation counter. A load started at 3 is abandoned if a disable or a newer load has moved
    /// it to 4 by the time an await returns.
    /// </summary>
    private int geometryLoadNumber;
    public int Id { get; set; }
    public BodykitController BodykitController { get; set; }
    public VehicleInfo Info { get { return GameData.vehicleInfos[Id]; } }
    public HangarVehicleCamParams CamParams 
    {
        get { return camParams; }
        private set
        {
            camParams = value;
            if (CamParamsLoaded == null)
                return;
            
            CamParamsLoaded(camParams);
        }
    }
    /// <summary>
    /// Throws FormatException when the object name does not start with an integer.
    /// </summary>
    public int IdFromObjectName
    {
        get
        {
            int vehicleId;
            if (!TryParseIdFromObjectName(name, out vehicleId))
                throw new FormatException();
            return vehicleId; 
        }
    }
    public GameObject Body
    {
        // Caches the first descendant named "Body"; when none exists it returns null and searches
        // again on the next call.
        get
        {
            if (bodyMesh != null)
                return bodyMesh;
            
            Transform[] childs = transform.GetAllChildrenRecursively();
            foreach (Transform child in childs)
            {
                if (child.name == "Body")
                    return bodyMesh = child.gameObject;
            }
            return null;
        }
    }
    public Bounds BodyBounds
    {
        get { return Body.transform.GetGlobalBounds(); }
    }

    public event Action<HangarVehicleCamParams> CamParamsLoaded;

    #region Subscribe EVENTS

    void OnEnable()
    {
        // Objects with Id zero or below never load geometry or listen for quality changes.
        if (Id <= 0)
            return;

        LoadGeometry();
        Dispatcher.Subscribe(EventId.QualityLevelChanged, OnQualityLevelChanged);
    }

    void OnDisable()
    {
        if (Id <= 0)
            return;

        UnloadGeometry();
        Dispatcher.Unsubscribe(EventId.QualityLevelChanged, OnQualityLevelChanged);
    }
    #endregion

    private async void OnQualityLevelChanged(EventId id, EventInfo ei)
    {
        await ChangeMaterials();
    }

    /// <summary>
    /// Cancels the token of a still-running material change before starting a new one, so only the
    /// latest graphics level is applied.
    /// </summary>
    private async Task ChangeMaterials()
    {
        if(changingVehicleMaterialTask != null)
        {
            cts.Cancel();
            changingVehicleMaterialTask = null;
        }
        
        cts = new CancellationTokenSource();
        changingVehicleMaterialTask = QualityManager.HangarVehicleMaterialsChanging(gameObject, Settings.GraphicsLevel, cts);

        await changingVehicleMaterialTask;
    }

    #region LoadUnload
    async private void LoadGeometry()
    {
        if (HangarController.Instance == null)
        {
            Debug.LogError("HangarController.Instance is null!!! exit LoadGeometry()");
            return; // В начале выхода в меню, коллбэк OnQualityLevelChanged может вызваться, когда уже нет хангара, а инстанс хангарконтроллера лежит в мониторе, /
                    // и запускается загрузка hangarVehicle. Как только вызывается mono.Enable, срабатывает этот код. В этой ветке отлов этого случая.
        }

        const string vehiclehangarBundle = "vehicleshangar";
        string prefab = Info.IsComingSoon ? COMING_SOON_NAME : Info.PrefabNameHangar;
        // Captured before the first await; the checks below compare it with the field to detect a
        // disable or a newer load in between.
        int loadNumber = ++geometryLoadNumber;
        UnityEngine.Object vehiclePrefab = await AssetBundleManager.LoadGameAssetAsync<GameObject>(vehiclehangarBundle, prefab);

        // Because after while awaiting, an exception caused by accessing destroyed transform can be sometimes thrown, so we need recheck Me
        // A disable while loading has unloaded the geometry, and an enable after it loads its own.
        if (this == null || loadNumber != geometryLoadNumber)
            return;
        // Resets to the origin before instantiating so that CenterVehicle's offsets start from
        // zero.
        MoveVehicleInZeroPosition();

        if (vehiclePrefab == null)
        {
            Debug.LogError(string.Format("There is no vehicle prefab in bundle '{0}' with name '{1}'.", vehiclehangarBundle, prefab));
            return;
        }

        var hangarVehicleSourceGo = Instantiate(vehiclePrefab, transform, false) as GameObject;
        if (hangarVehicleSourceGo == null)
        {
            Debug.LogError("hangarVehicleSourceGO == null! LoadGeometry() Failed!");
            return;
        }

        // The coming-soon placeholder is shown whatever vehicle is in view, so only real prefabs
        // are checked against the shop's current vehicle.
        if (prefab != COMING_SOON_NAME && VehicleShop.VehicleInViewInfo.PrefabNameHangar != prefab)
        {
            // Вызов приплыл сюдя, когда переключил просмотр машин в ангаре быстрее, чем загружалась модель. /
            // Поэтому, в колбэке, вьюмодель в магазине уже нацелена на другую машину, и, соответственно, меняется префаб /
            // в зависимости от того, какая в данный момент выбрана.
            Debug.Log(string.Format("Ignore loading geometry! vehiclePrefabName = {0}," +
                " VehicleShop.VehicleInViewInfo.PrefabNameHangar = {1}", prefab, VehicleShop.VehicleInViewInfo.PrefabNameHangar));
            return;
        }
        // Both placements need the instantiated child, because the body bounds and the hangar
        // point come from it.
        CenterVehicle();
        CorrectVehiclePosition(hangarVehicleSourceGo);

        if (prefab != COMING_SOON_NAME)
        {
            CamParams = hangarVehicleSourceGo.GetComponentInChildren<HangarVehicleCamParams>();
        }

        BodykitController = hangarVehicleSourceGo.GetComponent<BodykitController>();
        if (BodykitController != null)
        {
            BodykitController.VehicleId = Id;
            BodykitController.RefreshDefaultMaterials();
            await BodykitController.SpecialObjectsLoading();
        }
        // This is checked again for the same reasons after awaiting the special objects.
        if (this == null || loadNumber != geometryLoadNumber)
            return;
        
        VehicleUpgrades vehicleUpgrades = null;
        if(ProfileInfo.vehicleUpgrades != null && ProfileInfo.vehicleUpgrades.ContainsKey(Id))
        {
            vehicleUpgrades = ProfileInfo.vehicleUpgrades[Id];
        }
        
        // Without upgrades for this Id in the profile, camouflage, decal, material quality and the
        // loaded event are all skipped.
        if (vehicleUpgrades == null)
        {
            return;
        }

        if (BodykitController)
        {
            BodykitController.DrawCamouflage(vehicleUpgrades.CamouflageId);
            BodykitController.DrawDecal(vehicleUpgrades.DecalId);
        }
        await ChangeMaterials();
        if (this == null || loadNumber != geometryLoadNumber)
            return;

        Dispatcher.Send(EventId.HangarVehicleGeometryLoaded, new EventInfo_I(Info.Id), Dispatcher.EventTargetType.Local);
    }

    private void MoveVehicleInZeroPosition()
    {
        transform.position = Vector3.zero; // after loading instantiate geometry placed into the center of the hangar //
    }

    /// <summary>
    /// Only for Armada and WarfareRobots: shifts the vehicle on x and z by the gap between the
    /// camera and the body's bounds centre. For example, camera x 2 and body centre x 0.5 move it
    /// by 1.5, leaving height unchanged.
    /// </summary>
    private void CenterVehicle()
    {
        if(!GameData.IsGame(Game.Armada | Game.WarfareRobots))
            return;
        
        Bounds bodyBounds = BodyBounds;
        float dz = HangarCameraController.Instance.transform.position.z - bodyBounds.center.z;
        float dx = HangarCameraController.Instance.transform.position.x - bodyBounds.center.x;
        
        Vector3 pos = transform.position;
        pos.z += dz;
        pos.x += dx;
        transform.position = pos;
    }
    
    /// <summary>
    /// Bumping the counter first makes any load still awaiting drop its result. Children are
    /// destroyed through Destroy, which Unity carries out at the end of the frame.
    /// </summary>
    private void UnloadGeometry()
    {
        geometryLoadNumber++;
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }
    }
    #endregion

    /// <summary>
    /// Only the text before the first underscore is parsed: "12_Vehicle" gives 12, and a name with
    /// no underscore is parsed whole.
    /// </summary>
    public static bool TryParseIdFromObjectName(string name, out int vehicleId)
    {
        string[] name_splited = name.Split('_'); // Name of HangarVehicle is '<VehicleId>_Vehicle'. /
        return Int32.TryParse(name_splited[0], out vehicleId);
    }

    /// <summary>
    /// Only for IronTanksAmazon: moves and rotates the loaded model so that its HangarPoint child
    /// lands on the scene's VehiclePoint. It adds the position difference and the per-axis Euler
    /// angle difference. Nothing changes if either point is missing.
    /// </summary>
    private void CorrectVehiclePosition(GameObject hangarVehicleSourceGo)
    {
        if(!GameData.IsGame(Game.IronTanksAmazon))
            return;
        
        Transform vehiclePoint = GetVehiclePoint();
        if (vehiclePoint == null)
            return;
        
        Transform hangarPositionPoint = hangarVehicleSourceGo.transform.Find(HANGAR_POINT);
        if(hangarPositionPoint == null)
            return;
        
        float distanceX = vehiclePoint.position.x - hangarPositionPoint.position.x;
        float distanceY = vehiclePoint.position.y - hangarPositionPoint.position.y;
        float distanceZ = vehiclePoint.position.z - hangarPositionPoint.position.z;

        float rotationX = vehiclePoint.rotation.eulerAngles.x - hangarPositionPoint.rotation.eulerAngles.x;
        float rotationY = vehiclePoint.rotation.eulerAngles.y - hangarPositionPoint.rotation.eulerAngles.y;
        float rotationZ = vehiclePoint.rotation.eulerAngles.z - hangarPositionPoint.rotation.eulerAngles.z;

        Vector3 pos = hangarVehicleSourceGo.transform.position;
        Vector3 correctPos = new Vector3(pos.x + distanceX, pos.y + distanceY, pos.z + distanceZ);
        hangarVehicleSourceGo.transform.position = correctPos;
        
        Vector3 rot = hangarVehicleSourceGo.transform.rotation.eulerAngles;
        Vector3 correctRot = new Vector3(rot.x + rotationX, rot.y + rotationY, rot.z + rotationZ);
        hangarVehicleSourceGo.transform.rotation = Quaternion.Euler(correctRot);
    }

    private Transform GetVehiclePoint()
    {
        if (vehiclePoint == null && !isNoVehiclePoint)
        {
            // The hangar root object's name depends on the current interface and the player's VIP
            // status.
            string hangarGameObjectName = GameInfo.GetHangarSceneGameObjectName(GameData.CurInterface, ProfileInfo.IsPlayerVIP);
            GameObject hangarGameObject = 
                gameObject.scene.GetRootGameObjects().FirstOrDefault(go => go.name == hangarGameObjectName);
            vehiclePoint = hangarGameObject?.transform?.Find(VEHICLE_POINT);
            isNoVehiclePoint = vehiclePoint == null;
        }

        return vehiclePoint;
    }
}
