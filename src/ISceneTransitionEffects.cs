/*
 * Curtain transition that can run as a coroutine, or be started and then polled with IsDone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Injectable]
public interface ISceneTransitionEffects
{
    public void StartOpenCurtain();
    public void StartCloseCurtain();
    public IEnumerator OpenCurtain();
    public IEnumerator CloseCurtain();
    public bool IsDone();
}
