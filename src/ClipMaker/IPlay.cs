/*
 * Playback contract: user and general permission flags, a playing state, a lead time, Play
 * returning a short, percent progress and a completion flag.
 */
using UnityEngine;

namespace ClipMaker
{
    public interface IPlay
    {
        bool UserAllowedPlay { get; set; }
        bool AllowedPlay { get; set; }
        bool Playing { get; }
        long LeadTime();
        short Play();
        short PercentPlay { get; }
        bool Complete { get; }
    }
}
