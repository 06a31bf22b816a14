/*
 * Base class for a unit task that drives one executor and tracks whether it is in progress.
 * Execution is the entry point: it checks IsCanExecute, then resets the task and fires the start
 * event on the first call. It runs one step while the task is not complete and fires the end event
 * once IsComplete turns true. Subclasses supply IsComplete and ExecutionBase, and may override the
 * Extension variants to use their own situation type.
 */
using System;

namespace BotGroupAI
{
    public abstract class UnitTaskAI<TypeExecutor, TypeSituation> : ITaskAI
        where TypeExecutor : IUnitAI
        where TypeSituation : SituationAI
    {
        protected TypeExecutor _executor;

        protected SettingsGroupAI _settings;

        protected bool _isInWork;

        protected event Action<ITaskAI> StartExecutionEvent;

        protected event Action<ITaskAI> EndExecutionEvent;

        /// <summary>
        /// If the executor or the settings are null, the constructor logs an error and leaves the
        /// fields unset, so IsCanExecute returns false and the task never runs.
        /// </summary>
        public UnitTaskAI(TypeExecutor executorArg, SettingsGroupAI settingsArg)
        {
            if (executorArg == null)
            {
                UnityEngine.Debug.LogError("Не задан исполнитель задачи");
                return;
            }
            if (settingsArg == null)
            {
                UnityEngine.Debug.LogError("Не заданы настройки ботов");
                return;
            }
            _executor = executorArg;
            _settings = settingsArg;
            // The empty handlers keep both events non-null, so StartExecution and EndExecution can
            // invoke them without a null check.
            StartExecutionEvent += delegate
            {
            };
            EndExecutionEvent += delegate
            {
            };
        }

        public bool IsInWork
        {
            get
            {
                return _isInWork;
            }
        }

        public abstract bool IsComplete { get; }

        public virtual byte PercentComplete
        {
            get
            {
                return 100;
            }
        }

        public void Execution(SituationAI situationArg)
        {
            if (situationArg == null)
            {
                return;
            }
            if (IsCanExecute(situationArg))
            {
                if (!_isInWork)
                {
                    StartExecution();
                }
                if (!IsComplete)
                {
                    // The situation is dispatched by runtime type: an instance of TypeSituation
                    // goes to ExecutionExtension, and anything else goes to ExecutionBase.
                    TypeSituation typedSituation = situationArg as TypeSituation;
                    if (typedSituation != null)
                    {
                        ExecutionExtension(typedSituation);
                    }
                    else
                    {
                        ExecutionBase(situationArg);
                    }
                }
                // This is checked again after the step, so a task that finishes in this call, or
                // is already complete when it starts, fires its end event in the same call.
                if (IsComplete)
                {
                    EndExecution();
                }
            }
        }

        public virtual void Reset()
        {
        }

        public virtual long LeadTime()
        {
            return 0L;
        }

        public virtual bool IsCanExecute(SituationAI situationArg)
        {
            if (situationArg == null)
            {
                return false;
            }
            if (_executor == null)
            {
                return false;
            }
            if (_settings == null)
            {
                return false;
            }
            TypeSituation typedSituation = situationArg as TypeSituation;
            return (typedSituation != null) ? IsCanExecuteExtension(typedSituation) : IsCanExecuteBase(situationArg);
        }

        /// <summary>
        /// A null action or an unknown event value is ignored. Subscribing the same action twice
        /// makes it run twice.
        /// </summary>
        public void Subscribe(TaskEvent eventArg, Action<ITaskAI> actionArg)
        {
            if (actionArg == null)
            {
                return;
            }
            switch (eventArg)
            {
                case TaskEvent.StartExecution:
                    StartExecutionEvent += actionArg;
                    break;
                case TaskEvent.EndExecution:
                    EndExecutionEvent += actionArg;
                    break;
            }
        }

        protected virtual void StartExecution()
        {
            // Reset runs before the start event, so a finished task that is executed again starts
            // over; TaskNothingDefault, for example, zeroes its elapsed time.
            Reset();
            _isInWork = true;
            StartExecutionEvent(this);
        }

        protected virtual void ExecutionExtension(TypeSituation situationArg)
        {
            ExecutionBase(situationArg);
        }

        protected abstract void ExecutionBase(SituationAI situationArg);

        protected virtual bool IsCanExecuteBase(SituationAI situationArg)
        {
            return true;
        }

        protected virtual bool IsCanExecuteExtension(TypeSituation situationArg)
        {
            return true;
        }

        protected virtual void EndExecution()
        {
            _isInWork = false;
            EndExecutionEvent(this);
        }
    }
}
