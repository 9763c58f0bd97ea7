/*
 * Camera controller contract covering position, cutscene targeting, screen shake, a global height
 * minimum and a climbing mode.
 */
using UnityEngine;

public interface ICameraBehaviour
{
    public Vector3 GetPosition();

    public void EnterCutscene(Transform target);
    public void ExitCutscene();
    void SetGlobalMinimum(float height);

    void StartShake(float duration, float magnitude);
    Camera GetCameraComponent();

    void SetInClimb(bool b);
}
