/*
 * A Timeline track that binds to a CinemachineBrain, accepts CinemachineShot clips and mixes them
 * with a CinemachineMixer.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Cinemachine.Timeline
{
    [Serializable]
    [TrackClipType(typeof(CinemachineShot))]
    [TrackMediaType(TimelineAsset.MediaType.Script)]
    [TrackBindingType(typeof(CinemachineBrain))]
    [TrackColor(0.53f, 0f, 0.08f)]
    public class CinemachineTrack : TrackAsset
    {

        /// <inheritdoc />
        public override Playable CreateTrackMixer(
                PlayableGraph graph, GameObject go, int inputCount)
        {
            // Rename clips on the timeline to match the name of their Virtual Camera
            foreach (var clip in GetClips())
            {
                // The cast relies on TrackClipType limiting the clips on this track to
                // CinemachineShot.
                var shot = (CinemachineShot)clip.asset;
                var vcam = shot.VirtualCamera.Resolve(graph.GetResolver());
                // Clips whose camera reference does not resolve keep their current name.
                if (vcam != null)
                    clip.displayName = vcam.Name;
            }
            var mixer = ScriptPlayable<CinemachineMixer>.Create(graph, 0);
            // The mixer is created with no inputs and then sized to the inputCount that Timeline
            // passes in.
            mixer.SetInputCount(inputCount);
            return mixer;
        }
    }
}
