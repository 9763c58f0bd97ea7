/*
 * The first time a player collider enters the trigger, puts the music player into boss prewarm,
 * then removes this component so it fires only once.
 */
using UnityEngine;

public class StartBossMusic : MonoBehaviour, IInjectableObject {
    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.GetComponent<IPlayer>() != null) {
            musicPlayer.EnterBossPrewarm();

            Destroy(this);
        }
    }

    [Inject]
    public IMusicPlayer InjectMusicPlayer {
        set => musicPlayer = value;
    }
    private IMusicPlayer musicPlayer;
}
