// Stand-in for UnityEngine.Playables (Unity engine): the director that plays a timeline, the playable
// graph with its resolver of exposed references, script playables and their behaviours. Nothing is
// evaluated: the director keeps its duration and whether it was played, a playable its behaviour and
// input count, for the host to read back.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Resolves exposed references by name (the director is the scene's table).</summary>
    public interface IExposedPropertyTable
    {
        Object GetReferenceValue(string id, out bool idValid);

        void SetReferenceValue(string id, Object value);
    }

    /// <summary>A reference from an asset to a scene object, resolved by name through a table.</summary>
    public struct ExposedReference<T> where T : Object
    {
        public string exposedName;
        public Object defaultValue;

        public T Resolve(IExposedPropertyTable resolver)
        {
            if (resolver != null)
            {
                Object value = resolver.GetReferenceValue(exposedName, out bool valid);
                if (valid)
                {
                    return value as T;
                }
            }
            return defaultValue as T;
        }
    }
}

namespace UnityEngine.Playables
{
    public enum PlayState
    {
        Paused,
        Playing
    }

    public class PlayableDirector : Behaviour, IExposedPropertyTable
    {
        private List<string> _referenceNames = new List<string>();
        private List<Object> _referenceValues = new List<Object>();

        /// <summary>The length in seconds of the timeline it plays.</summary>
        public double duration { get; set; }

        public PlayState state { get; private set; }

        public void Play()
        {
            state = PlayState.Playing;
        }

        public Object GetReferenceValue(string id, out bool idValid)
        {
            int index = _referenceNames.IndexOf(id);
            idValid = index >= 0;
            return idValid ? _referenceValues[index] : null;
        }

        public void SetReferenceValue(string id, Object value)
        {
            int index = _referenceNames.IndexOf(id);
            if (index < 0)
            {
                _referenceNames.Add(id);
                _referenceValues.Add(value);
                return;
            }
            _referenceValues[index] = value;
        }
    }

    public class PlayableGraph
    {
        private IExposedPropertyTable _resolver;

        public static PlayableGraph Create() => new PlayableGraph();

        public IExposedPropertyTable GetResolver() => _resolver;

        public void SetResolver(IExposedPropertyTable resolver)
        {
            _resolver = resolver;
        }
    }

    public interface IPlayableBehaviour
    {
    }

    public abstract class PlayableBehaviour : IPlayableBehaviour
    {
    }

    /// <summary>An asset that makes playables (a clip's or a track's).</summary>
    public abstract class PlayableAsset : ScriptableObject
    {
    }

    public class Playable
    {
        private int _inputCount;

        public PlayableGraph Graph { get; }

        protected Playable(PlayableGraph graph, int inputCount)
        {
            Graph = graph;
            _inputCount = inputCount;
        }

        public int GetInputCount() => _inputCount;

        public void SetInputCount(int value)
        {
            _inputCount = value;
        }
    }

    /// <summary>A playable run by a behaviour of type T.</summary>
    public class ScriptPlayable<T> : Playable where T : class, IPlayableBehaviour, new()
    {
        private readonly T _behaviour = new T();

        private ScriptPlayable(PlayableGraph graph, int inputCount) : base(graph, inputCount)
        {
        }

        public static ScriptPlayable<T> Create(PlayableGraph graph, int inputCount = 0) => new ScriptPlayable<T>(graph, inputCount);

        public T GetBehaviour() => _behaviour;
    }
}
