/*
 * When bumped from below, loads the next scene only if the injected game mode is a LevelGameMode;
 * other modes ignore the bump.
 */
using UnityEngine;

public class LoadSceneBlock : InteractableBlock, IInjectableObject
{
    private IGameMode gameMode;

    [Inject]
    public IGameMode InjectGameMode
    {
        set => gameMode = value;
    }

    protected override void OnPlayerBumped(IPlayer target)
    {
        if (gameMode is LevelGameMode levelGameMode)
        {
            levelGameMode.LoadNextScene();
        }
    }
}
