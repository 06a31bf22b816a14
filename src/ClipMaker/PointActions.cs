/*
 * Holds a sequence of tasks, one per child ITaskAdapter component, and runs them in hierarchy
 * order on a single executor. A points manager supplies gizmo settings through SetSettings and the
 * target object through SetExecutor, which initialises each adapter's task. Each Play call
 * executes the current task once against CommonCM.Situation and moves on once that task completes,
 * and progress is the average completion of all tasks. For gizmos, the point turns toward the
 * drawing camera, rescales with distance and lays its task icons out in a row above a sphere.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ClipMaker
{
    [ExecuteInEditMode]
    public class PointActions : MonoBehaviour, IPointActions, IPlay, IHideable
    {

        /// <summary>
        /// Starts as true; AllowedPlay reports false whenever this is false, whatever _allowedPlay
        /// holds.
        /// </summary>
        protected bool _userAllowedPlay = true;

        [HideInInspector]
        [SerializeField]
        protected SettingsPointActions _settings;

        [SerializeField]
        protected List<GameObject> _goStartManagers;

        /// <summary>
        /// Serialized so the choice is saved with the scene. Set it through Hidden so that the task
        /// icons are toggled too.
        /// </summary>
        [SerializeField]
        protected bool _hidden;

        protected bool _playing;

        protected bool _allowedPlay;

        protected float _sizeSphere;

        protected bool _isInit;

        protected IPointActions _prevPoint;

        protected IPointActions _nextPoint;

        protected float _startSpeed;

        protected float _endSpeed;

        protected List<Vector3> _pointSteps;

        protected float _segmentDistance;

        protected TimeSpan _segmentDuration;

        /// <summary>
        /// The width of one task icon in the row above the sphere, in local units.
        /// </summary>
        protected float _sizeIcon = 0.5f;

        /// <summary>
        /// The upper clamp for _scaler; the lower clamp of 2 is in RedrawIcons.
        /// </summary>
        protected float _maxScaler = 10f;

        protected GameObject _executor;

        /// <summary>
        /// The index into _tasks of the task Play runs. Once the last task finishes, the index
        /// stays there and _complete is set instead.
        /// </summary>
        protected int _indexTask;

        protected bool _complete;

        protected float _scaler;

        /// <summary>
        /// Данная точка разрешена пользователем для обработки
        /// </summary>
        public bool UserAllowedPlay {
            get {
                return _userAllowedPlay;
            }
            set {
                _userAllowedPlay = value;
            }
        }

        public bool Playing {
            get {
                return _playing;
            }
        }

        public bool AllowedPlay {
            get
            {
                if (!_userAllowedPlay)
                {
                    return false;
                }
                return _allowedPlay;
            }
            set
            {
                _allowedPlay = value;
            }
        }

        public bool Hidden {
            get {
                return _hidden;
            }
            set {
                _hidden = value;
                SetTaskVisibility(!_hidden);
            }
        }

        public bool InstalledExecutor {
            get {
                return _executor != null;
            }
        }

        public bool Complete {
            get {
                return _complete;
            }
        }

        public ITaskAdapter[] Tasks {
            get {
                return _tasks.ToArray();
            }
        }

        public Vector3 Position {
            get {
                return transform.position;
            }
        }

        public IPointActions PrevPoint {
            get {
                return _prevPoint;
            }
            set {
                _prevPoint = value;
            }
        }

        public IPointActions NextPoint {
            get {
                return _nextPoint;
            }
            set {
                _nextPoint = value;
            }
        }

        public float StartSpeed {
            get {
                return _startSpeed;
            }
            set {
                _startSpeed = value;
            }
        }

        public float EndSpeed {
            get {
                return _endSpeed;
            }
            set {
                _endSpeed = value;
            }
        }

        public short PercentPlay {
            get {
                ITaskAdapter[] tasks = _tasks;
                if (tasks.Length == 0)
                {
                    return 100;
                }
                // Uninitialised tasks count as 0. Example: three tasks at 100, 100 and 0 average
                // 66.67, which the cast truncates to 66.
                return (short)tasks.Average(task => {
                    if (task.IsInitTask)
                    {
                        return task.Task.PercentComplete;
                    }
                    return 0;
                });
            }
        }

        /// <summary>
        /// Такак реализация null(но фактически объект еще существует в памяти без применения GC 
        /// </summary>
        public bool IsExistsGO {
            get {
                return gameObject != null;
            }
        }

        /// <summary>
        /// Unity's overloaded == treats a destroyed component as null, so this turns true after
        /// Destroy even though the C# object is still referenced.
        /// </summary>
        public bool Dead {
            get {
                return this == null;
            }
        }

        /// <summary>
        /// Rebuilt by GetComponentsInChildren on every access, so it follows the current child
        /// hierarchy and order. Methods copy it into a local so they work on one array.
        /// </summary>
        protected ITaskAdapter[] _tasks {
            get {
                return GetComponentsInChildren<ITaskAdapter>();
            }
        }

        public long LeadTime()
        {
            return 0;
        }

        public short Play()
        {
            ITaskAdapter[] tasks = _tasks;
            // With no tasks, the point counts as finished at once.
            if (tasks.Length == 0)
            {
                _complete = true;
                return 100;
            }
            // A task without an initialised executor is skipped without running, one task per
            // call.
            if (!tasks[_indexTask].IsInitTask)
            {
                NextTask(tasks.Length);
                return PercentPlay;
            }
            BotGroupAI.ITaskAI task = tasks[_indexTask].Task;
            // Runs one execution step per Play call, against the shared situation in CommonCM.
            task.Execution(CommonCM.Situation);
            if (task.IsComplete)
            {
                NextTask(tasks.Length);
            }
            return PercentPlay;
        }

        public void OnDrawGizmos()
        {
            DrawGizmos(false);
        }

        public void OnDrawGizmosSelected()
        {
            DrawGizmos(true);
        }

        public bool SetSettings(IPointsManager managerArg)
        {
            if (!managerArg.Belongs(this))
            {
                Debug.LogError("Попытка установить настройки для точки с действиями от группы точек к которым данная точка не принадлжеит");
                return false;
            }
            if (_settings == null)
            {
                // Created lazily. Only the size and the two base colors are copied here, so
                // ColorSphereSelect keeps its existing value.
                _settings = new SettingsPointActions();
            }
            _settings.SizeGizmos = managerArg.SizeGizmos;
            _settings.ColorSphere = managerArg.ColorSphere;
            _settings.ColorLine = managerArg.ColorLine;
            return true;
        }

        public SettingsPointActions GetSettings()
        {
            return _settings;
        }

        public void SetParent(Transform transformArg)
        {
            gameObject.transform.parent = transformArg;
        }

        public bool SetExecutor(IPointsManager managerArg)
        {
            ITaskAdapter[] tasks = _tasks;
            if (!managerArg.Belongs(this))
            {
                Debug.LogError("Попытка установить исполнителя который не назначен исполнителем данной точки");
                return false;
            }
            // The manager's Target becomes the executor, and each child task adapter is
            // initialised with it.
            _executor = managerArg.Target;
            foreach (ITaskAdapter adapter in tasks)
            {
                adapter.InitializeTask(_executor);
            }
            return true;
        }

        public void StartFromBeginning()
        {
            foreach (ITaskAdapter adapter in _tasks)
            {
                // Rewinds every task and the index, so the next Play call starts again at the
                // first task.
                adapter.Task.Reset();
            }
            _complete = false;
            _indexTask = 0;
        }

        private void DrawGizmos(bool isSelectredArg)
        {
            if (!_hidden)
            {
                if (Camera.current != null)
                {
                    // Turns the point toward the camera that is currently drawing, and the icon
                    // row laid out in its local space turns with it.
                    transform.LookAt(Camera.current.transform);
                }
                RedrawIcons();
                Gizmos.color = isSelectredArg ? _settings.ColorSphereSelect : _settings.ColorSphere;
                Gizmos.DrawSphere(transform.position, _settings.SizeGizmos);
            }
        }

        private void RedrawIcons()
        {
            ITaskAdapter[] tasks = _tasks;

            float distance = Vector3.Magnitude(Camera.current.transform.position - transform.position);
            // The scale grows with camera distance: at 50 units _scaler is 5, below 20 units it
            // stays at 2, and beyond 100 units it stays at 10.
            _scaler = distance / 10f;
            _scaler = Mathf.Clamp(_scaler, 2f, _maxScaler);
            transform.localScale = Vector3.one * _scaler;

            // Icons sit above the sphere and are centred on x. For three icons, the first position
            // is -0.75 + 0.25 = -0.5, followed by 0 and 0.5.
            Vector3 localPosition = new Vector3(0f, _settings.SizeGizmos + 0.5f / _scaler, 0f)
            {
                x = -(_sizeIcon * tasks.Length / 2f) + _sizeIcon / 2f
            };

            // Filled from the last task down, so the last task gets the most negative x and the
            // first task the largest.
            for (int index = tasks.Length - 1; index >= 0; index--)
            {
                tasks[index].Position = localPosition;
                localPosition.x += _sizeIcon;
            }
        }

        private void SetTaskVisibility(bool isViewArg)
        {
            foreach (ITaskAdapter task in _tasks)
            {
                task.SetIconVisibility(isViewArg);
            }
        }

        private void NextTask(int cntAdapters)
        {
            if (_indexTask + 1 < cntAdapters)
            {
                _indexTask++;
            }
            else
            {
                _complete = true;
            }
        }
    }
}
