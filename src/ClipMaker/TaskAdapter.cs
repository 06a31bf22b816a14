using System;
using System.Collections.Generic;
using System.Linq;
using BotGroupAI;
using ClipMakerTORRETIA;
using UnityEngine;
using Object = UnityEngine.Object;

namespace ClipMaker
{
    /// <summary>
    /// Задача механики
    /// </summary>
    /// <typeparam name="TypeExecutor">К чему привязывается объект задачи?</typeparam>
    public abstract class TaskAdapter<TypeExecutor> : UnityEngine.MonoBehaviour, ITaskAdapter
        where TypeExecutor : Component
    {
        public const string ContextMenuPath = "";

        public abstract string GetName();

        public const string Name = "";

        /// <summary>
        /// Значок для типа блока
        /// В папке Editor/Resources/TaskIcons должен содержаться файл с именем равным этой переменной
        /// </summary>
        public virtual string Icon { get { return string.Empty; } }

        /// <summary>
        /// Позиция задачи
        /// </summary>
        public virtual Vector3 Position
        {
            get
            {
                return transform.localPosition;
            }
            set
            {
                if (gameObject != null)
                {
                    gameObject.transform.localPosition = value;
                }
            }
        }

        /// <summary>
        /// ИИ задачи
        /// </summary>
        public ITaskAI Task
        {
            get
            {
                if (!this.IsInitTask)
                {
                    Debug.LogError("Попытка получить не инициализированную задачу " + this.GetName());
                }
                return _task;
            }
        }

        /// <summary>
        /// Камера, которая будет выполнять задачу
        /// </summary>
        public UnityEngine.GameObject Camera
        {
            get
            {
                return _camera;
            }

            
        }

        /// <summary>
        /// Камера
        /// </summary>
        public ICameraAdapter CameraAdapter
        {
            get
            {
                if (_camera != null)
                {
                    // A plain Camera is preferred when the object also has a Cinemachine virtual
                    // camera.
                    if (_camera.GetComponent<UnityEngine.Camera>() != null)
                    {
                        // Builds a new adapter on every read.
                        return new SimpleCamera(_camera.GetComponent<UnityEngine.Camera>());
                    }
                    if (_camera.GetComponent<Cinemachine.CinemachineVirtualCamera>() != null)
                    {
                        return new CinemachineVirtualCameraAdapter(_camera.GetComponent<Cinemachine.CinemachineVirtualCamera>());
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Была ли задача инициализирована
        /// </summary>
        public bool IsInitTask
        {
            get
            {
                return _task != null;
            }
        }

        /// <summary>
        /// Завершила ли задача выполнение?
        /// </summary>
        public bool IsComplete
        {
            get
            {
                return IsInitTask ? _task.IsComplete : false;
            }
        }

        /// <summary>
        /// Менеджеры маршрутов, которые нужно запустить по завершению выполнения задачи
        /// </summary>
        public List<IPointsManager> EndManagers
        {
            // All or nothing: one missing object or component gives null for the whole list, not a
            // partial list.
            get
            {
                var managers = new List<IPointsManager>();
                if (_endManagers == null)
                {
                    return null;
                }

                foreach (GameObject managerObject in _endManagers)
                {
                    if (managerObject != null)
                    {
                        managers.Add(managerObject.GetComponent<IPointsManager>());
                        if (managers.Last() == null)
                        {
                            return null;
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
                return managers;
            }
        }

        /// <summary>
        /// Исполнитель задачи
        /// </summary>
        protected TypeExecutor _executor;

        /// <summary>
        /// Значок в сцене редактора
        /// </summary>
        protected SpriteRenderer _spriteRender;

        protected ITaskAI _task;

        /// <summary>
        /// Камера исполняет задачу
        /// </summary>
        [SerializeField]
        protected GameObject _camera;

        /// <summary>
        /// Менеджер маршрута, который ожидает выполнения задачи
        /// </summary>
        [SerializeField]
        protected List<GameObject> _endManagers;

        /// <summary>
        /// Событие при сбросе задачи
        /// </summary>
        public virtual void Reset()
        {
            // Runs when the component is reset in the editor; a SpriteRenderer already there is
            // reused.
            _spriteRender = GetComponent<SpriteRenderer>();
            if (_spriteRender == null)
            {
                _spriteRender = gameObject.AddComponent<SpriteRenderer>();
            }
            _spriteRender.sprite = Resources.Load<Sprite>("TaskIcons/" + Icon);

            transform.localScale = Vector3.one;
        }

        public void Start()
        {
            // The editor icon is hidden when play starts.
            SetIconVisibility(false);
        }

        /// <summary>
        /// Устанавливает видимость иконки
        /// </summary>
        public virtual void SetIconVisibility(bool isViewArg)
        {
            SpriteRenderer spriteRender = gameObject.GetComponent<SpriteRenderer>();

            if (spriteRender != null)
            {
                spriteRender.enabled = isViewArg;
            }
        }

        /// <summary>
        /// Инициализация задачи
        /// </summary>
        /// <param name="executorArg">Исполнитель задачи</param>
        public virtual void InitializeTask(GameObject executorArg)
        {
            _executor = ConvertExecutor(executorArg);
        }

        /// <summary>
        /// Преобразует исполнителя в указанный вид
        /// </summary>
        protected virtual TypeExecutor ConvertExecutor(GameObject executorArg)
        {
            // Gives null if the object lacks the component; the task then has no executor.
            return (executorArg != null) ? executorArg.GetComponent<TypeExecutor>() : null;
        }
    }
}
