/*
 * Shows the latest log lines of a sibling IStateMachineUser's state machine as an on-screen label
 * while debugging is allowed. Start destroys the component if debugging is disallowed, no user is
 * found, or the user's machine is null; otherwise it turns logging on, subscribes OnLog and
 * creates the message list. OnLog keeps only the newest msgMaxCount messages, and OnGUI draws them
 * in black at displacement.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StateMachineDebugger : MonoBehaviour, IInjectableObject
{
    [SerializeField] private int msgMaxCount = 5;
    [SerializeField] private Vector2Int displacement;

    private StateMachine stateMachine;
    private List<string> messages;
    private IGameInfo gameInfo;

    [Inject]
    public IGameInfo InjectGameInfo
    {
        set => gameInfo = value;
    }

    void Start()
    {
        IStateMachineUser stateMachineUser = GetComponent<IStateMachineUser>();
        // gameInfo must already be injected here, since it is read before any null check.
        if (gameInfo.AllowDebug() == false)
        {
            Destroy(this);
            return;
        }

        if (stateMachineUser == null)
        {
            Debug.LogWarning("StateMachineDebugger cannot find User, removing");
            Destroy(this);
            return;
        }

        stateMachine = stateMachineUser.GetStateMachine();
        if (stateMachine != null)
        {
            stateMachineUser.GetStateMachine().DoesLog = true;
            stateMachineUser.GetStateMachine().Log += OnLog;
            messages = new List<string>();
        }
        else
        {
            Debug.LogWarning("Users StateMachine is null");
            Destroy(this);
        }
    }

    private void OnLog(string obj)
    {
        messages.Add(obj);
        if (messages.Count > msgMaxCount)
        {
            // Dropping index 0 removes the oldest message, e.g. with a maximum of 5, the sixth
            // message evicts the first.
            messages.RemoveAt(0);
        }
    }

    void OnGUI()
    {
        if (messages.Count < 1)
            return;

        string msg = $"StateMachine Log for {stateMachine}{Environment.NewLine}";
        msg = $"{msg}--------------{Environment.NewLine}";
        foreach (string message in messages)
        {
            msg += message;
            msg += Environment.NewLine;
        }
        
        GUI.color = Color.black;
        // The 5000 × 5000 rectangle keeps long logs from being clipped.
        GUI.Label(new Rect(displacement, new Vector2(5000, 5000)), msg);
    }
}
