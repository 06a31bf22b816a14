// Stand-in for UniRx's Observable (UniRx, not served by any registry): only NextFrame, which the
// scripts await to go on in the next frame of the engine stand-in's player loop.
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace UniRx
{
    public static class Observable
    {
        public static NextFrameAwaitable NextFrame() => new NextFrameAwaitable();
    }

    public readonly struct NextFrameAwaitable
    {
        public Awaiter GetAwaiter() => new Awaiter();

        public readonly struct Awaiter : INotifyCompletion
        {
            public bool IsCompleted => false;

            public void OnCompleted(Action continuation) => PlayerLoop.OnNextFrame(continuation);

            public void GetResult()
            {
            }
        }
    }
}
