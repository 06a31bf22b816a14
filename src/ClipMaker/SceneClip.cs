/*
 * Groups route managers under one game object and plays them as one step in a chain of scenes.
 * Each scene registers with ClipManager in Awake, looks up its playable neighbours in Start, and
 * stays idle until StartPlay is called. That call comes from ClipManager for the first scene, or
 * from the previous scene when it completes. While allowed, FixedUpdate steps the non-looping
 * managers until all user-enabled managers are complete, and keeps stepping the looping ones
 * regardless.
 */
using System.Linq;
using ClipMakerTORRETIA;
using UnityEngine;

namespace ClipMaker
{
    /// <summary>
    /// Сцена с объектами и задачами
    /// </summary>
    public class SceneClip : UnityEngine.MonoBehaviour, IHideable, IPlay
    {
        [SerializeField]
        protected bool _hidden;

        [SerializeField]
        protected int _order;

        [SerializeField]
        protected bool _userAllowedPlay = true;

        [SerializeField]
        protected string _description = string.Empty;

        /// <summary>
        /// False until StartPlay and never cleared afterwards, so looping managers keep running
        /// after the scene has ended.
        /// </summary>
        protected bool _allowedPlay;

        protected string _name;

        protected bool _playing;

        protected StatusSelected _statusSelected;

        protected SceneClip _prevScene;

        protected SceneClip _nextScene;

        protected bool _isExistsLoopManager;

        public string Name
        {
            get
            {
                return _name;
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
                foreach (IPointsManager manager in _managers)
                {
                    manager.Hidden = _hidden;
                }
            }
        }

        /// <summary>
        /// Разрешен ли запуск сцены со стороны пользователя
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
        /// В движении?
        /// </summary>
        public bool Playing
        {
            get
            {
                return _playing;
            }
        }

        /// <summary>
        /// Разрешен ли запуск?
        /// </summary>
        public bool AllowedPlay
        {
            get
            {
                // The user switch overrides the run-time flag, as in the route managers.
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
        /// Завершилось ли воспроизведение
        /// </summary>
        public bool Complete
        {
            get
            {
                // A scene that was never started is not complete, which keeps FixedUpdate from
                // ending or chaining it early.
                if (!_allowedPlay)
                    return false;
                foreach (IPointsManager manager in _managers)
                {
                    // A route the user switched off never plays, so it does not hold the scene.
                    if (manager.UserAllowedPlay && !manager.Complete)
                    {
                        // A started scene with no routes is complete at once.
                        return false;
                    }
                }
                return true;
            }
        }

        public int Order
        {
            get
            {
                return _order;
            }

            set
            {
                _order = value;
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }

            set
            {
                _description = value;
            }
        }
        public short PercentPlay
        {
            get
            {
                // Only non-looping managers count toward progress; for example, two of them at 100
                // and 49 give 74. A scene with none reports 100.
                IPointsManager[] managers = GetManagers(false);
                if (managers.Length == 0)
                {
                    return 100;
                }
                return (short)managers.Average((IPointsManager manager) => { return manager.PercentPlay; });
            }
        }

        /// <summary>
        /// Менеджеры маршрутов
        /// </summary>
        protected IPointsManager[] _managers
        {
            get
            {
                // Every child manager, looping or not, is checked by Complete and receives Hidden.
                return GetComponentsInChildren<IPointsManager>();
            }
        }

        public void FixedUpdate()
        {
            if (_allowedPlay)
            {
                // EndPlay clears _playing once the scene is complete, which stops stepping the
                // one-pass managers.
                if (_playing)
                {
                    Play();
                }
                PlayLoopedManagers();
            }

            // Checked every physics step; a scene is complete only once started, so a started scene
            // whose routes are already complete passes the chain on at once.
            if (Complete)
            {
                EndPlay();
                // Complete stays true on later steps, so EndPlay repeats on each step; the checks
                // on the next scene's Playing and Complete stop StartPlay from being called again
                // once that scene runs or has finished.
                if ((_nextScene != null) && (!_nextScene.Playing) && (!_nextScene.Complete))
                {
                    _nextScene.StartPlay();
                }
            }
        }

        public void Awake()
        {
            // Registering in Awake puts every scene into ClipManager before any scene's Start
            // looks up its neighbours.
            ClipManager.AddScene(this);
            _allowedPlay = false;
            _playing = false;
        }

        public void Start()
        {
            // Neighbours are resolved once here; scenes added or user-disabled later do not change
            // the chain.
            _prevScene = ClipManager.GetPrevScene(this);
            _nextScene = ClipManager.GetNextScene(this);
        }

        /// <summary>
        /// Время опережения перед запуском
        /// </summary>
        public long LeadTime()
        {
            return 0;
        }

        /// <summary>
        /// Запускает менеджеры маршрутов
        /// </summary>
        public short Play()
        {
            foreach (IPointsManager manager in GetManagers(false))
            {
                // Managers waiting for a task stay idle until the task sets their AllowedPlay;
                // finished managers are not stepped again.
                if (manager.AllowedPlay && !manager.Complete)
                {
                    manager.Play();
                }
            }

            return PercentPlay;
        }

        /// <summary>
        /// Запустить
        /// </summary>
        public void StartPlay()
        {
            // Sets both flags, so FixedUpdate starts stepping managers on the next physics step.
            _playing = true;
            _allowedPlay = true;
        }

        protected void EndPlay()
        {
            _playing = false;
        }

        /// <summary>
        /// Запускает только зациклившиеся менеджеры маршрутов
        /// </summary>
        protected void PlayLoopedManagers()
        {
            foreach (IPointsManager manager in GetManagers(true))
            {
                // Unlike Play, completion is not checked here, because a looping route keeps
                // running after each pass.
                if (manager.AllowedPlay)
                {
                    manager.Play();
                }
            }
        }

        /// <summary>
        /// Получить дочерние менеджеры маршрутов
        /// </summary>
        protected IPointsManager[] GetManagers(bool isLoopedArg)
        {
            // Filters all child managers by their LoopPlay flag, as read at the moment of each
            // call.
            return GetComponentsInChildren<IPointsManager>().Where((manager) =>
                { return manager.LoopPlay == isLoopedArg; }).ToArray();
        }
    }
}
