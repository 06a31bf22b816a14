// Stand-in for UnityEngine.Timeline (Unity's Timeline package): a track asset with its clips, and the
// attributes that describe a track. The host adds clips; a track makes its mixer when asked.
using System;
using System.Collections.Generic;
using UnityEngine.Playables;

namespace UnityEngine.Timeline
{
    public class TimelineAsset : PlayableAsset
    {
        public enum MediaType
        {
            Script
        }
    }

    public class TimelineClip
    {
        /// <summary>The clip's playable asset (a shot, for a camera track).</summary>
        public Object asset { get; set; }

        public string displayName { get; set; }
    }

    public abstract class TrackAsset : PlayableAsset
    {
        private List<TimelineClip> _clips = new List<TimelineClip>();

        public IEnumerable<TimelineClip> GetClips() => _clips;

        public TimelineClip CreateClip<T>() where T : PlayableAsset
        {
            var clip = new TimelineClip { asset = ScriptableObject.CreateInstance<T>(), displayName = typeof(T).Name };
            _clips.Add(clip);
            return clip;
        }

        public virtual Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount) => null;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class TrackClipTypeAttribute : Attribute
    {
        public TrackClipTypeAttribute(Type clipClass)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TrackMediaTypeAttribute : Attribute
    {
        public TrackMediaTypeAttribute(TimelineAsset.MediaType mediaType)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TrackBindingTypeAttribute : Attribute
    {
        public TrackBindingTypeAttribute(Type type)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TrackColorAttribute : Attribute
    {
        public TrackColorAttribute(float r, float g, float b)
        {
        }
    }
}
