/*
 * Base for AI tasks in clips: every instance is built with the shared CommonCM settings, turns its
 * camera on when execution starts and releases waiting route managers when execution ends.
 */
using System.Collections.Generic;
using BotGroupAI;
using ClipMaker;
using UnityEngine;

namespace ClipMaker
{
    /// <summary>
    /// Задача для ИИ
    /// </summary>
    public abstract class TaskBaseCM<TypeExecutor, TypeSituation>
        : UnitTaskAI<TypeExecutor, SituationAI_CM>
        where TypeExecutor : IUnitAI
        where TypeSituation : SituationAI
    {
        /// <summary>
        /// Камера для указания задачи
        /// </summary>
        protected ICameraAdapter _camera;

        /// <summary>
        /// Ожидает запуска менеджеров
        /// </summary>
        protected List<IPointsManager> _managers;

        public TaskBaseCM(TypeExecutor executorArg,
            ICameraAdapter cameraArg,
            List<IPointsManager> managersArg)
            : base(executorArg, CommonCM.Settings)
        {
            _camera = cameraArg;
            _managers = managersArg;
        }

        protected override void StartExecution()
        {
            base.StartExecution();
            // The camera and the managers are optional; a null value skips that step.
            if (_camera != null)
            {
                _camera.Activity = true;
            }
        }

        protected override void EndExecution()
        {
            base.EndExecution();
            if (_managers != null)
            {
                foreach (IPointsManager manager in _managers)
                {
                    // Setting AllowedPlay lets those routes run on the scene's next step, provided
                    // the user has not disabled them.
                    manager.AllowedPlay = true;
                }
            }
        }
    }
}
