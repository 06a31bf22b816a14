// Stand-in for UnityEngine.Animator and Animation (Unity engine): plain holders. The Animator keeps the
// parameters set on it and the state last played, for the host to read back; it has no controller, clips
// or transitions, so a trigger stays set until ResetTrigger and root motion moves nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [Serializable]
        private struct Parameter
        {
            public string name;
            public int intValue;
            public float floatValue;
            public bool boolValue;
        }

        // A list, so that Instantiate gives the clone its own copy.
        private List<Parameter> _parameters = new List<Parameter>();

        public bool applyRootMotion { get; set; }

        /// <summary>Host read-back: the state last started by Play, or null.</summary>
        public string PlayedState { get; private set; }

        public void SetInteger(string name, int value)
        {
            Parameter p = Find(name);
            p.intValue = value;
            Store(p);
        }

        public void SetFloat(string name, float value)
        {
            Parameter p = Find(name);
            p.floatValue = value;
            Store(p);
        }

        public void SetTrigger(string name)
        {
            Parameter p = Find(name);
            p.boolValue = true;
            Store(p);
        }

        public void ResetTrigger(string name)
        {
            Parameter p = Find(name);
            p.boolValue = false;
            Store(p);
        }

        public int GetInteger(string name) => Find(name).intValue;

        public float GetFloat(string name) => Find(name).floatValue;

        /// <summary>As in Unity, also tells whether a trigger is set.</summary>
        public bool GetBool(string name) => Find(name).boolValue;

        public void Play(string stateName)
        {
            PlayedState = stateName;
        }

        private Parameter Find(string name)
        {
            int index = _parameters.FindIndex(p => p.name == name);
            return index >= 0 ? _parameters[index] : new Parameter { name = name };
        }

        private void Store(Parameter parameter)
        {
            int index = _parameters.FindIndex(p => p.name == parameter.name);
            if (index >= 0)
            {
                _parameters[index] = parameter;
            }
            else
            {
                _parameters.Add(parameter);
            }
        }
    }

    /// <summary>The legacy animation component: the callers only look it up.</summary>
    public sealed class Animation : Behaviour
    {
    }
}
