// Stand-in for UnityEngine.Renderer, MeshRenderer, SkinnedMeshRenderer, Material and Texture2D (Unity
// engine): nothing is drawn; a renderer holds its shared material and, once asked for `material`, its
// own copy, whose values (floats, colour, shader passes) can be read back.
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

        /// <summary>This renderer's own copies of its materials (it has one).</summary>
        public Material[] materials => new[] { material };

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

    public class SkinnedMeshRenderer : Renderer
    {
        public Transform[] bones { get; set; } = new Transform[0];

        public Transform rootBone { get; set; }
    }

    public class Texture2D : Object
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
        private List<string> _disabledPasses = new List<string>();

        public Color color { get; set; } = Color.white;

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            _floats = new List<FloatValue>(source._floats);
            _disabledPasses = new List<string>(source._disabledPasses);
        }

        public void SetFloat(string name, float value)
        {
            _floats.RemoveAll(f => f.name == name);
            _floats.Add(new FloatValue { name = name, value = value });
        }

        public float GetFloat(string name) => _floats.Find(f => f.name == name).value;

        /// <summary>Shader passes are on until turned off.</summary>
        public bool GetShaderPassEnabled(string passName) => !_disabledPasses.Contains(passName);

        public void SetShaderPassEnabled(string passName, bool enabled)
        {
            _disabledPasses.Remove(passName);
            if (!enabled)
            {
                _disabledPasses.Add(passName);
            }
        }
    }
}
