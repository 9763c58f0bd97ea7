/*
 * Plays one configured sound once, when the component starts, through the injected sound library.
 */
using UnityEngine;

public class PlaySFXOnStart : MonoBehaviour, IInjectableObject {
    [Inject]
    public ISoundLibrary InjectSoundLibrary {
        set => soundLibrary = value;
    }

    [SerializeField] private PlayableSounds soundToPlay;

    private ISoundLibrary soundLibrary;

    private void Start() {
        soundLibrary.Play(soundToPlay);
    }
}
