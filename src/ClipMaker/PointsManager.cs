/*
 * Drives a target along a route made of the child point components, one point at a time. The child
 * points are re-read with GetComponentsInChildren on every access, so the route follows the
 * hierarchy order and any edit to it. The owning scene calls Play repeatedly. On the first call
 * Play hands each point this manager as executor. It advances when the current point reports
 * completion, then marks the route done or restarts it when looping. Gizmo size and colours are
 * pushed to every point whenever they change, and Hidden is passed down the same way.
 */
using System.Linq;
using ClipMaker;
using UnityEngine;

namespace ClipMaker
{
    /// <summary>
    /// Менеджер точек маршрута
    /// </summary>
    [ExecuteInEditMode]
    public class PointsManager : MonoBehaviour, IPointsManager, IHideable, IPlay
    {
        [SerializeField]
        protected GameObject _target;

        [SerializeField]
        protected bool _playAtStart = true;

        [SerializeField]
        protected bool _userAllowedPlay = true;

        [SerializeField]
        protected bool _hidden;

        [SerializeField]
        protected bool _loopPlay;

        [SerializeField]
        protected string _description;

        [SerializeField]
        protected float _sizeGizmos = 0.5f;

        [SerializeField]
        protected Color _colorSphere = Color.yellow;

        [SerializeField]
        protected Color _colorLine = Color.cyan;

        /// <summary>
        /// True from the first Play call of a pass until its last point completes.
        /// </summary>
        protected bool _playing;

        /// <summary>
        /// Set from PlayAtStart in Start and on loop restart; a task may also set it to true
        /// through AllowedPlay to release a route that is waiting for it.
        /// </summary>
        protected bool _allowedPlay;

        /// <summary>
        /// Becomes true after the last point completes and is not cleared by StartFromBeginning, so
        /// a looping route keeps reporting Complete after its first pass.
        /// </summary>
        protected bool _executedOnce;

        /// <summary>
        /// Index of the point currently being played; reset to 0 only on loop restart.
        /// </summary>
        protected int _indexPoint;

        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// Цель точек
        /// </summary>
        public GameObject Target
        {
            get
            {
                return _target;
            }

            set
            {
                _target = value;
            }
        }

        /// <summary>
        /// Запускается ли сразу при старте сцены?
        /// </summary>
        public bool PlayAtStart
        {
            get
            {
                return _playAtStart;
            }

            set
            {
                _playAtStart = value;
            }
        }

        /// <summary>
        /// Разрешен ли запуск со стороны пользователя
        /// </summary>
        public bool UserAllowedPlay
        {
            get
            {
                return _userAllowedPlay;
            }

            set
            {
                _userAllowedPlay = value;
            }
        }

        /// <summary>
        /// Разрешен ли запуск?
        /// </summary>
        public bool AllowedPlay
        {
            get
            {
                // The user switch overrides the run-time flag: a disabled route never reports
                // itself allowed.
                if (!_userAllowedPlay)
                    return false;
                return _allowedPlay;
            }

            set
            {
                _allowedPlay = value;
            }
        }

        /// <summary>
        /// Спрятать?
        /// </summary>
        public bool Hidden
        {
            get
            {
                return _hidden;
            }

            set
            {
                _hidden = value;
                foreach (IPointActions point in _points)
                {
                    point.Hidden = _hidden;
                }
            }
        }

        /// <summary>
        /// Зациклить воспроизведение
        /// </summary>
        public bool LoopPlay
        {
            get
            {
                return _loopPlay;
            }

            set
            {
                _loopPlay = value;
            }
        }

        /// <summary>
        /// Завершилось ли воспроизведение
        /// </summary>
        public bool Complete
        {
            get
            {
                // Вызываем результирующий список, для ускорения выполнения метода
                IPointActions[] points = _points;

                // A finished pass takes precedence over the target check; without a target and
                // before any pass, the route is not complete.
                if (_executedOnce)
                {
                    return true;
                }
                if (_target == null)
                {
                    return false;
                }
                // Every point must have an executor installed and be complete; an empty route with
                // a target is complete at once.
                foreach (IPointActions point in points)
                {
                    // Если задача не реализована в какой-то из точек - откидываем её
                    if (!point.InstalledExecutor || !point.Complete)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Кол-во точек
        /// </summary>
        public int CountPoints
        {
            get
            {
                return _points.Length;
            }
        }

        /// <summary>
        /// В движении?
        /// </summary>
        public bool Playing
        {
            get
            {
                return _playing;
            }
        }

        public float SizeGizmos
        {
            get
            {
                return _sizeGizmos;
            }

            set
            {
                _sizeGizmos = value;
                UpdatePointsSettings();
            }
        }

        public Color ColorSphere
        {
            get
            {
                return _colorSphere;
            }

            set
            {
                _colorSphere = value;
                UpdatePointsSettings();
            }
        }

        public Color ColorLine
        {
            get
            {
                return _colorLine;
            }

            set
            {
                _colorLine = value;
                UpdatePointsSettings();
            }
        }

        public string Description
        {
            set
            {
                _description = value;
            }

            get
            {
                return _description;
            }
        }

        public short PercentPlay
        {
            get
            {
                var points = _points;
                if (points.Length == 0)
                {
                    return 100;
                }
                // Average of the point percentages, truncated by the cast; for example, points at
                // 100, 100 and 33 average 77.67 and give 77. An empty route counts as 100 percent.
                return (short)points.Average((IPointActions point) => { return point.PercentPlay; });
            }
        }

        protected IPointActions[] _points
        {
            get
            {
                return GetComponentsInChildren<IPointActions>();
            }
        }

        protected IPointActions _lastPoint
        {
            get
            {
                IPointActions[] points = _points;
                // Last child point in hierarchy order, or null when there are none.
                return points.Length > 0 ? points[points.Length - 1] : null;
            }
        }

        public void Awake()
        {

        }

        public void Start()
        {
            // Re-arms the run state each time the component starts; the serialized PlayAtStart
            // decides whether the route may run before a task releases it.
            _allowedPlay = _playAtStart;

            _playing = false;
            _executedOnce = false;
        }

        /// <summary>
        /// Запускает движение по группе точек
        /// </summary>
        public short Play()
        {
            var points = _points;
            if (points.Length == 0)
            {
                return 100;
            }

            // Only the first call of a pass assigns this manager as executor, and only to points
            // that have none; points that already have one keep it.
            if (!_playing)
            {
                _playing = true;

                foreach (var point in points)
                {
                    if (!point.InstalledExecutor)
                    {
                        point.SetExecutor(this);
                    }
                    
                }
            }

            // Each call steps only the current point. For example, with three points the index
            // moves from 0 to 1 to 2 as each completes, and completion of point 2 ends the pass.
            IPointActions currentPoint = points[_indexPoint];
            currentPoint.Play();

            if (currentPoint.Complete)
            {
                if (_indexPoint + 1 < points.Length)
                {
                    _indexPoint++;
                }
                else
                {
                    // Закончили движение по группе точек

                    _playing = false;
                    _executedOnce = true;

                    // Looping resets every point and the index, so the next call starts a new
                    // pass; AllowedPlay returns to PlayAtStart.
                    if (_loopPlay) StartFromBeginning();
                }
            }

            // The percent is recomputed from all points after this step.
            return PercentPlay;
        }

        /// <summary>
        /// Время опережения перед запуском
        /// </summary>
        public long LeadTime()
        {
            return 0;
        }

        /// <summary>
        /// Добавляет точку с указанием позиции в листе
        /// </summary>
        public void AddPoint(Vector3 positionArg)
        {
            GameObject point = new GameObject("Точка");
            var pointActions = point.AddComponent<PointActions>();
            
            // The previous last point is read before the new object is parented, so the old last
            // point is linked to the new one.
            if (_lastPoint != null)
            {
                pointActions.PrevPoint = _lastPoint;
                _lastPoint.NextPoint = pointActions;
            }

            point.transform.parent = transform;
            point.transform.position = positionArg;

            // After parenting, the new point is the last child, so this applies the manager's
            // gizmo settings to it.
            _lastPoint.SetSettings(this);
        }

        /// <summary>
        /// Добавляет точку в лист
        /// </summary>
        public void AddPoint(IPointActions pointActionsArg)
        {
            if (pointActionsArg == null)
            {
                Debug.LogError("Передана не существющая точка");
                return;
            }
            // Указываем, что данная точка - ребенок текущего класса
            pointActionsArg.SetParent(transform);

            // Settings are applied after parenting. The point is then linked to the child just
            // before it in hierarchy order, which GetPrevPoint can find only because the point is
            // now a child.
            pointActionsArg.SetSettings(this);

            // Если только что перед этим классом находилась точка
            var prevPoint = GetPrevPoint(pointActionsArg);
            if (prevPoint != null)
            {
                pointActionsArg.PrevPoint = prevPoint;
                prevPoint.NextPoint = pointActionsArg;
            }
        }

        /// <summary>
        /// Относится ли эта точка к менеджеру
        /// </summary>
        public bool Belongs(IPointActions pointArg)
        {
            foreach (var point in _points)
            {
                if (point == pointArg)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Позиция первой точки
        /// </summary>
        public Vector3 GetStartPoisiton()
        {
            // Falls back to the manager's own position when the route has no points.
            return _points.Length > 0 ? _points[0].Position : transform.position;
        }

        protected void UpdatePointsSettings()
        {
            foreach (IPointActions point in _points)
            {
                point.SetSettings(this);
            }
        }

        protected IPointActions GetPrevPoint(IPointActions pointArg)
        {
            IPointActions[] points = _points;
            // Starts at 1 because the first child has no predecessor; a point not among the
            // children also gives null.
            for (int i = 1; i < points.Length; i++)
            {
                if (points[i] == pointArg)
                {
                    return points[i - 1];
                }
            }
            return null;
        }

        protected void StartFromBeginning()
        {
            foreach (var point in _points)
            {
                point.StartFromBeginning();
            }

            _indexPoint = 0;

            _allowedPlay = _playAtStart;
        }
    }

}
