/*
 * Marks a checkpoint that activates once, when a player collider enters its trigger. On activation
 * it raises CheckPointActivated, passes its index to the game mode, swaps to the enabled sprites,
 * plays a sound and runs a timed particle spray that also bursts the player. SetCheckpoint assigns
 * the index that Start uses to rename the object, so it needs to be called before Start. SetTo
 * restores a state without sound or spray and blocks any later activation.
 */
using System;
using System.Collections;
using UnityEngine;

using Random = UnityEngine.Random;
using Vector3 = UnityEngine.Vector3;

public class Checkpoint : MonoBehaviour, IInjectableObject, ICheckpoint
{
    public event Action<Checkpoint> CheckPointActivated;

    [Inject] public IGameMode InjectGameMode { set => gameMode = value; }
    [Inject] public IGameInfo InjectGameInfo { set => gameInfo = value; }
    [Inject] public ISoundLibrary InjectSoundLibrary { set => soundLibrary = value; }
    [Inject] public ILevelInfo InjectLevelInfo { set => levelInfo = value; }
    ILevelInfo levelInfo;

    [SerializeField] private float sprayRate = 10;
    [SerializeField] private float sprayDelay = 0.3f;
    [SerializeField] private float sprayTime = 1f;
    [SerializeField] private PlayableSounds onActivateSound = PlayableSounds.CheckpointSpray;

    [SerializeField] private float timeToAdd;

    [SerializeField] private SpriteRenderer foregroundRenderer;
    [SerializeField] private SpriteRenderer backgroundRenderer;
    [SerializeField] private Sprite foregroundDisabled;
    [SerializeField] private Sprite backgroundDisabled;
    [SerializeField] private Sprite foregroundEnabled;
    [SerializeField] private Sprite backgroundEnabled;

    /// <summary>
    /// Set by the first activation or by SetTo; while true, trigger entries are ignored.
    /// </summary>
    private bool wasActivated;

    private int index;

    private IGameMode gameMode;
    private IGameInfo gameInfo;
    private ISoundLibrary soundLibrary;

    public float TimeToAdd => timeToAdd;

    public Vector3 GetPosition()
    {
        return transform.position;
    }

	private void Start()
	{
        name = "Checkpoint " + index.ToString();
    }

	private void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.GetComponent<IPlayer>() != null && !wasActivated)
        {
            Debug.Log("Ckeckpoint reached: " + index);

            CheckPointActivated?.Invoke(this);
            gameMode.SetCheckpoint(index);

            SetViewState(true);

            wasActivated = true;
        }
	}

    /// <summary>
    /// Returns with nothing changed if either renderer or either sprite for the requested state is
    /// missing. skipSpray suppresses only the sound and the spray, not the sprite swap.
    /// </summary>
    private void SetViewState(bool active, bool skipSpray = false)
    {
        if(foregroundRenderer == null || backgroundRenderer == null)
        {
            return;
        } 

        if (active)
        {
            if(foregroundEnabled == null || backgroundEnabled == null)
            {
                return;
            }

            foregroundRenderer.sprite = foregroundEnabled;
            backgroundRenderer.sprite = backgroundEnabled;

            if (!skipSpray)
            {
                soundLibrary.Play(onActivateSound);
                StartCoroutine(Spray());
            }
        } else
        {
            if(foregroundDisabled == null || backgroundDisabled == null)
            {
                return;
            }

            foregroundRenderer.sprite = foregroundDisabled;
            backgroundRenderer.sprite = backgroundDisabled;
        }
    }

    /// <summary>
    /// Does nothing without a child particle system. Otherwise it waits sprayDelay, emits sprayRate
    /// particles per second and bursts the player, then sets emission to zero after sprayTime; with
    /// the defaults, spraying runs from 0.3 s to 1.3 s after activation.
    /// </summary>
    private IEnumerator Spray()
    {
        var particle = GetComponentInChildren<ParticleSystem>();
        if (particle != null)
        {
            var emission = particle.emission;

            yield return new WaitForSeconds(sprayDelay);

            emission.rateOverTime = sprayRate;
            levelInfo.GetPlayer().TriggerCheckpointBurst();

            yield return new WaitForSeconds(sprayTime);

            emission.rateOverTime = 0;
        }
    }

    public void SetCheckpoint(int index)
    {
        this.index = index;
    }

    /// <summary>
    /// Even SetTo(false) marks the checkpoint as activated, so a checkpoint shown as disabled will
    /// not fire on a later trigger entry.
    /// </summary>
    public void SetTo(bool enabled)
    {
        SetViewState(enabled, true);

        wasActivated = true;
    }


}
