/*
 * Plays named sound effects through one AudioSource; Awake stores the manager that woke last in
 * the static instance.
 */
using System;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    public AudioSource sfxSource;

    private void Awake()
    {
        instance = this;
    }

    public void PlaySFX(AudioData audioData, string clipName)
    {
        // Array.Find returns the first clip with that name, or null when none matches.
        AudioClip clip = Array.Find(audioData.clips, c => c.name == clipName);
        if (clip == null)
        {
            Debug.Log("No sound named " + clipName);
            return;
        }
        sfxSource.PlayOneShot(clip);
    }
}
