/*
 * On Start, tells the injected music player to enter its outro, so injection has to happen before
 * Start.
 */
using UnityEngine;

public class PlayOutroMusic : MonoBehaviour, IInjectableObject {
    [Inject]
    public IMusicPlayer InjectMusicPlayer {
        set => musicPlayer = value;
    }
    [SerializeField] private IMusicPlayer musicPlayer;

    private void Start() {
        musicPlayer.EnterOutro();
    }
}
