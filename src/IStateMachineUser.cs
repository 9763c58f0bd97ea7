/*
 * Exposes the StateMachine an object uses, so other code can reach it.
 */
using UnityEngine;

public interface IStateMachineUser
{
    StateMachine GetStateMachine();
}
