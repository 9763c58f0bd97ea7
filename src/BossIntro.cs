/*
 * Runs the boss fight opening. When a player touches the trigger, movement is locked, the camera
 * turns to the boss and the cutscene length is waited out before the boss appears. When game info
 * reports this is not the first time in the boss, Start skips the wait and enables the boss at
 * once. EnableBoss shows the boss and its GUI, unlocks the player, stops the timer and removes
 * this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossIntro : MonoBehaviour, IInjectableObject
{
    [SerializeField] private GameObject bossGO;
    [SerializeField] private GameObject bossGUI;
    [SerializeField] private float cutSceneLenght;
    [SerializeField] private GameObject lockOffColliders;
    [SerializeField] private Transform cameraTarget;
    [SerializeField] private GameObject toEnable;

    private IPlayer player;
    private IMusicPlayer musicPlayer;
    private IGameInfo gameInfo;
    private ILevelInfo levelInfo;

    [Inject] public IMusicPlayer InjectMusicPlayer { set { musicPlayer = value; } }
    [Inject] public IGameInfo InjectGameInfo { set { gameInfo = value; } }
    [Inject] public ILevelInfo InjectLevelInfo { set { levelInfo = value; } }

    private void Start()
    {
        // The skip path repeats the trigger path's setup (toEnable, music, collider lock, camera)
        // but calls EnableBoss directly instead of waiting.
        if (!gameInfo.FirstTimeInBoss())
        {
            toEnable.SetActive(true);

            musicPlayer.EnterBoss();
            lockOffColliders.SetActive(true);

            levelInfo.GetCamera().EnterCutscene(cameraTarget);

            EnableBoss();
        }
        // Called on every Start after the check above, so the check sees the state from before
        // this scene load.
        gameInfo.StartedBoss();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        player = collision.GetComponent<IPlayer>();
        if (player != null)
        {
            player.SetLockedState(PlayerLockedState.NoMovement);

            toEnable.SetActive(true);

            levelInfo.GetCamera().EnterCutscene(cameraTarget);

            StartCoroutine(bossIntro());
        }
    }

    private IEnumerator bossIntro()
    {
        musicPlayer.EnterBoss();
        lockOffColliders.SetActive(true);

        yield return new WaitForSeconds(cutSceneLenght);

        EnableBoss();
    }

    private void EnableBoss()
    {
        bossGUI.SetActive(true);
        bossGO.SetActive(true);

        Destroy(toEnable);

        levelInfo.GetPlayer().SetLockedState(PlayerLockedState.None);
        // Destroying this object also removes the trigger, so the intro cannot start a second time
        // in the same scene.
        Destroy(gameObject);
        gameInfo.StopTimer();
    }
}
