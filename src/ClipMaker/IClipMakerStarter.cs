/*
 * Contract exposing a parameterless BeginPlay event to subscribers.
 */
using System;

namespace ClipMaker
{
    public interface IClipMakerStarter
    {
        event Action BeginPlay;
    }
}
