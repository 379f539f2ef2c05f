/*
 * Keeps one persistent audio object that loads every clip under the audio resources folder on
 * wake. It plays clips by name on a pool of AudioSource components on itself, adding a new source
 * only when every existing one is playing. Other scripts reach it through the static instance, and
 * stop or fetch sources by the name of the clip each source holds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    public List<AudioClipObject> audioClipObjects = new List<AudioClipObject>();
    private AudioSource audioSource;
    public AudioClip[] audioClips;
    public float globalVolume;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        RegisterAllSounds();
        globalVolume = .5f;
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void RegisterAllSounds()
    {
        audioClips = Resources.LoadAll<AudioClip>("audio/");
        foreach(AudioClip clip in audioClips)
        {
            audioClipObjects.Add(new AudioClipObject(clip));
        }
    }

    /// <summary>
    /// Plays on a source that has finished, or adds one when all are playing.
    /// </summary>
    public void PlayAudioClip(string clipName, float volume, float pitch)
    {
        audioSource = Array.Find(gameObject.GetComponents<AudioSource>(), source => !source.isPlaying) ?? gameObject.AddComponent<AudioSource>();
        // Find returns null when no registered clip has this name, so the name must match a loaded
        // clip's name exactly.
        audioSource.clip = audioClipObjects.Find(clipObject => clipObject.name == clipName).clip;
        // For example, a volume of .35 with a globalVolume of .5 plays at .175.
        audioSource.volume = volume * globalVolume;
        audioSource.pitch = pitch;
        audioSource.Play();
        // Any clip whose name contains "theme" loops, including menuTheme, deathTheme and
        // victoryTheme; a reused source stops looping otherwise.
        audioSource.loop = clipName.Contains("theme", StringComparison.OrdinalIgnoreCase);
    }
    public void StopPlayingClip(string clipName)
    {
        foreach (AudioSource source in gameObject.GetComponents<AudioSource>())
        {
            // Matches every source whose current clip has this name, including finished ones, so
            // several sources can be stopped in one call.
            if (source.clip.name == clipName)
            {
                source.Stop();
            }
        }
    }

    public AudioSource GetClip(string clipName)
    {
        foreach (AudioSource source in gameObject.GetComponents<AudioSource>())
        {
            if (source.clip.name == clipName)
            {
                // Returns the first matching source in component order, whether or not it is still
                // playing.
                return source;
            }
        }
        return null;
    }

}
