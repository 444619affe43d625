/*
 * Holds the sound clips that AudioManager.PlaySFX searches by name.
 */
using UnityEngine;

public class AudioData : ScriptableObject
{
    public AudioClip[] clips;
}
