// Stand-in for UnityEngine.Renderer, MeshRenderer and Material (Unity engine): nothing is drawn; a
// renderer holds its shared material and, once asked for `material`, its own copy, whose values can
// be read back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material _instance;
        private Renderer _instanceOwner;

        public bool enabled { get; set; } = true;

        public Material sharedMaterial { get; set; }

        /// <summary>This renderer's own copy of its shared material, made on first use, as in Unity.</summary>
        public Material material
        {
            get
            {
                if (_instance == null || _instanceOwner != this)
                {
                    _instance = sharedMaterial != null ? new Material(sharedMaterial) : new Material();
                    _instanceOwner = this;
                }
                return _instance;
            }
            set
            {
                _instance = value;
                _instanceOwner = this;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Material : Object
    {
        [Serializable]
        private struct FloatValue
        {
            public string name;
            public float value;
        }

        private List<FloatValue> _floats = new List<FloatValue>();

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            _floats = new List<FloatValue>(source._floats);
        }

        public void SetFloat(string name, float value)
        {
            _floats.RemoveAll(f => f.name == name);
            _floats.Add(new FloatValue { name = name, value = value });
        }

        public float GetFloat(string name) => _floats.Find(f => f.name == name).value;
    }
}
