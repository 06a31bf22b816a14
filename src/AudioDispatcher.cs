/*
 * Plays each clip on a new GameObject with its own AudioSource. All public overloads pass to Play.
 * The static list of sources lets Stop find sounds by clip. Non-looping sounds destroy themselves
 * after the clip's length, and looping ones last until Stop.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays sounds in the world: each clip gets its own sound source at the place (or on the
/// transform) given, which goes away when the clip ends, unless it loops.
/// </summary>
public static class AudioDispatcher
{
    /// <summary>
    /// Destroyed sources compare equal to null, so Play and Stop prune them from this list.
    /// </summary>
    private static readonly List<AudioSource> _playing = new List<AudioSource>();

    public static void PlayClipAtPosition(AudioClip clip, Vector3 position, float volume = 1f, Transform parent = null)
    {
        Play(clip, position, volume, parent, false);
    }

    public static void PlayClipAtPosition(AudioClip clip, Vector3 position, Transform parent)
    {
        Play(clip, position, 1f, parent, false);
    }

    /// <summary>
    /// parent must not be null, since its position is read.
    /// </summary>
    public static void PlayClipAtPosition(AudioClip clip, Transform parent)
    {
        Play(clip, parent.position, 1f, parent, false);
    }

    public static void PlayClipAtPosition(AudioClip clip, float volume, Transform parent, bool loop = false)
    {
        Play(clip, parent.position, volume, parent, loop);
    }

    /// <summary>Stops every source playing the clip.</summary>
    public static void Stop(AudioClip clip)
    {
        foreach (var source in _playing.FindAll(s => s != null && s.clip == clip))
        {
            source.Stop();
            Object.Destroy(source.gameObject);
        }
        // Drops the stopped entries along with any already destroyed.
        _playing.RemoveAll(s => s == null || s.clip == clip);
    }

    private static void Play(AudioClip clip, Vector3 position, float volume, Transform parent, bool loop)
    {
        // A null clip plays and tracks nothing.
        if (clip == null)
        {
            return;
        }
        var sound = new GameObject("Sound " + clip.name);
        sound.transform.position = position;
        if (parent != null)
        {
            // Passing true keeps the world position just set, so the sound then follows its parent
            // from there.
            sound.transform.SetParent(parent, true);
        }
        var source = sound.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = volume;
        source.loop = loop;
        source.Play();
        _playing.RemoveAll(s => s == null);
        _playing.Add(source);
        if (!loop)
        {
            // For example, a 2.5 s clip's object is removed 2.5 s after it starts.
            Object.Destroy(sound, clip.length);
        }
    }
}
