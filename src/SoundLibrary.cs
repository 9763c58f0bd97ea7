/*
 * Plays sound effects by PlayableSounds key. Awake turns the inspector definitions into a
 * dictionary. Each Play call creates a temporary 2D AudioSource, routed to the sfx mixer group,
 * that destroys itself shortly after its clip ends.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class SoundLibrary : MonoBehaviour, ISoundLibrary
{
    [System.Serializable]
    public class DefinitionInfo
    {
        public PlayableSounds Type;
        public AudioClip Clip;
        [Range(0, 1)]
        public float Volume = 1;
    }
    [SerializeField] DefinitionInfo[] definitions;
    [SerializeField] AudioMixer mixer;
    [SerializeField] AudioMixerGroup sfxGroup;

    IGameInstance gameInstance;

    Dictionary<PlayableSounds, DefinitionInfo> dictionary;

    [Inject]
    public IGameInstance InjectGameInstance { set => gameInstance = value; }

    void Awake()
    {
        dictionary = new Dictionary<PlayableSounds, DefinitionInfo>();
        foreach (DefinitionInfo info in definitions)
        {
            // Duplicates keep the first definition; a definition without a clip is still added, so
            // playing it creates a silent source.
            if (dictionary.ContainsKey(info.Type))
            {
                Debug.LogWarning("UtilityFactory already contains a definition for " + info.Type);
                continue;
            }

            if (info.Clip == null)
            {
                Debug.LogWarning("UtilityFactory definition object is null for " + info.Type);
            }

            dictionary.Add(info.Type, info);
        }
    }

    public AudioSource Play(PlayableSounds type)
    {
        if (type == PlayableSounds.None)
        {
            return null;
        }
        if (dictionary.ContainsKey(type))
        {
            DefinitionInfo info = dictionary[type];

            AudioSource src = new GameObject("TEMP_Sound").AddComponent<AudioSource>();
            src.spatialBlend = 0;
            src.clip = info.Clip;
            src.volume = info.Volume;
            src.outputAudioMixerGroup = sfxGroup;
            src.Play();

            // The source lives for the clip length plus 0.5 s, or 0.5 s with no clip; callers
            // holding the returned source must not use it after that.
            Destroy(src.gameObject, (src.clip != null ? src.clip.length : 0) + 0.5f);

            return src;
        }

        Debug.LogWarning("No definition of sound: " + type);
        return null;
    }

    public AudioSource PlayWithPitch(PlayableSounds t, float pitch)
    {
        // None and unknown types return null, so the pitch is set only on a source that was
        // actually created.
        AudioSource src = Play(t);
        if (src != null)
        {
            src.pitch = pitch;
        }
        return src;
    }
}
