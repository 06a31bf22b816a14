// Stand-in for UnityEngine.Renderer, MeshRenderer, SkinnedMeshRenderer, Material, Shader, Texture and
// Texture2D (Unity engine): plain holders; nothing is drawn and textures have no pixels. A renderer
// keeps its shared materials and, once its materials are read, its own copies of them, as Unity does;
// a material keeps its shader, colour, shader passes and the floats and textures set on it by name.
// What was set can be read back.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material[] _sharedMaterials = new Material[0];
        private Material[] _materials;

        public bool enabled { get; set; } = true;

        /// <summary>The box around the drawn mesh in the renderer's local space; the host sets it.</summary>
        public Bounds localBounds { get; set; }

        /// <summary>The world box around the local box as the transform places it.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 min = localBounds.min, max = localBounds.max;
                var low = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
                var high = new Vector3(float.MinValue, float.MinValue, float.MinValue);
                for (int corner = 0; corner < 8; corner++)
                {
                    Vector3 point = transform.TransformPoint(new Vector3((corner & 1) == 0 ? min.x : max.x,
                        (corner & 2) == 0 ? min.y : max.y, (corner & 4) == 0 ? min.z : max.z));
                    low = new Vector3(Mathf.Min(low.x, point.x), Mathf.Min(low.y, point.y), Mathf.Min(low.z, point.z));
                    high = new Vector3(Mathf.Max(high.x, point.x), Mathf.Max(high.y, point.y), Mathf.Max(high.z, point.z));
                }
                return new Bounds((low + high) * 0.5f, high - low);
            }
        }

        /// <summary>Setting them drops the renderer's own copies.</summary>
        public Material[] sharedMaterials
        {
            get => _sharedMaterials;
            set
            {
                _sharedMaterials = value;
                _materials = null;
            }
        }

        public Material sharedMaterial
        {
            get => _sharedMaterials.Length > 0 ? _sharedMaterials[0] : null;
            set => sharedMaterials = new[] { value };
        }

        /// <summary>The renderer's own copies of its shared materials, made on first use.</summary>
        public Material[] materials
        {
            get
            {
                if (_materials == null)
                {
                    _materials = new Material[_sharedMaterials.Length];
                    for (int i = 0; i < _materials.Length; i++)
                    {
                        _materials[i] = new Material(_sharedMaterials[i]);
                    }
                }
                return _materials;
            }
        }

        /// <summary>The renderer's own copy of its first material; setting it makes that material its own.</summary>
        public Material material
        {
            get
            {
                if (_sharedMaterials.Length == 0)
                {
                    sharedMaterials = new[] { new Material() };
                }
                return materials[0];
            }
            set
            {
                sharedMaterials = new[] { value };
                _materials = new[] { value };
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

    public class Material : Object
    {
        private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
        private readonly Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();
        private readonly List<string> _disabledPasses = new List<string>();

        public Material()
        {
        }

        /// <summary>A copy with the same name, shader and values, as Unity's.</summary>
        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            color = source.color;
            _disabledPasses = new List<string>(source._disabledPasses);
            _floats = new Dictionary<string, float>(source._floats);
            _textures = new Dictionary<string, Texture>(source._textures);
        }

        public Shader shader { get; set; }

        public Color color { get; set; } = Color.white;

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

        public void SetFloat(string name, float value) => _floats[name] = value;

        public float GetFloat(string name) => _floats.TryGetValue(name, out float value) ? value : 0f;

        public void SetTexture(string name, Texture value) => _textures[name] = value;

        public Texture GetTexture(string name) => _textures.TryGetValue(name, out Texture value) ? value : null;
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> _shaders = new Dictionary<string, Shader>();

        private Shader()
        {
        }

        /// <summary>The shader of that name; each name is one shader, with no code.</summary>
        public static Shader Find(string name)
        {
            if (!_shaders.TryGetValue(name, out Shader shader))
            {
                _shaders[name] = shader = new Shader { name = name };
            }
            return shader;
        }
    }

    public class Texture : Object
    {
    }

    /// <summary>A texture with no pixels.</summary>
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
        }
    }
}
