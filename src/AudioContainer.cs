using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The car sounds of every sound family, looked up by family, sound and index.
/// </summary>
public class AudioContainer : MonoBehaviour
{
    public static AudioContainer instance;

    public List<CarSound> CarSounds = new List<CarSound>();

    [System.Serializable]
    public class CarSound
    {
        public CarSoundFamily soundFamily;
        public SoundID soundID;
        // Hit sounds are indexed by hit power: 0 light, 1 medium, 2 heavy.
        public AudioClip[] clips;
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Returns null when the list has no such entry.
    /// </summary>
    public AudioClip GetAudioClip(CarSoundFamily soundFamily, SoundID soundID, int index)
    {
        foreach (CarSound sound in CarSounds)
        {
            if (sound.soundFamily == soundFamily && sound.soundID == soundID)
            {
                return sound.clips[index];
            }
        }

        return null;
    }
}
