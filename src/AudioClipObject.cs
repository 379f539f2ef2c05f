/*
 * Pairs a loaded audio clip with its name so clips can be looked up by name.
 */
using UnityEngine;

public class AudioClipObject
{
    public AudioClip clip;
    public string name;
    public AudioClipObject(AudioClip clip)
    {
        this.clip = clip;
        this.name = clip.name;
    }
}
