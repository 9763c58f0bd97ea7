/*
 * Runs a small finite-state machine. States are made with NewState, each holds its own ordered
 * transitions, and Start enters the first state made. Each Update takes at most one transition,
 * the first whose condition holds, then runs the update action of whichever state is now current.
 * ForceTransitionTo performs every switch: it runs the old state's exit, then changes the state,
 * then logs, then runs the new state's begin.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// A named state machine whose states have begin, update and exit actions and ordered transitions.
/// </summary>
public class StateMachine
{
    /// <summary>
    /// A state of the machine: its actions and its transitions in the order they were added.
    /// </summary>
    public class State
    {
        internal readonly Action Begin;
        internal readonly Action Update;
        internal readonly Action Exit;
        internal readonly List<(Func<bool> Condition, State Target)> Transitions = new List<(Func<bool>, State)>();

        public string Name { get; }

        internal State(string name, Action begin, Action update, Action exit)
        {
            Name = name;
            Begin = begin;
            Update = update;
            Exit = exit;
        }

        public void AddTransition(Func<bool> condition, State target)
        {
            Transitions.Add((condition, target));
        }
    }

    private readonly string name;
    private State firstState;

    public State CurrentState { get; private set; }
    public bool DoesLog { get; set; }
    public event Action<string> Log;

    public StateMachine(string name)
    {
        this.name = name;
    }

    public State NewState(string name, Action begin = null, Action update = null, Action exit = null)
    {
        State state = new State(name, begin, update, exit);
        // The first state created is the one Start enters, whatever order transitions are added
        // in.
        if (firstState == null)
        {
            firstState = state;
        }
        return state;
    }

    public void Start()
    {
        CurrentState = firstState;
        // If no state was made, CurrentState stays null and Update does nothing.
        CurrentState?.Begin?.Invoke();
    }

    public void Update()
    {
        if (CurrentState == null)
        {
            return;
        }

        // Transitions are tested in the order they were added, and only the first whose condition
        // holds is taken.
        foreach ((Func<bool> condition, State target) in CurrentState.Transitions)
        {
            if (condition())
            {
                ForceTransitionTo(target);
                // The loop stops here because CurrentState has changed, and going on would test
                // the old state's remaining transitions.
                break;
            }
        }

        // This runs the update of the state that is current after any transition, so a state
        // entered during this call gets Begin and then Update in the same call.
        CurrentState.Update?.Invoke();
    }

    /// <summary>
    /// state must not be null, because its Name and Begin are read.
    /// </summary>
    public void ForceTransitionTo(State state)
    {
        State previous = CurrentState;
        previous?.Exit?.Invoke();
        CurrentState = state;
        if (DoesLog)
        {
            // Before Start, previous is null and its name prints as empty, which gives a line such
            // as " -> Idle".
            Log?.Invoke($"{previous?.Name} -> {state.Name}");
        }
        state.Begin?.Invoke();
    }

    public override string ToString()
    {
        return name;
    }
}
