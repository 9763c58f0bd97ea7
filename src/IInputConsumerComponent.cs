/*
 * Component that receives a single float input value for the entity it is bound to.
 */
using UnityEngine;

public interface IInputConsumerComponent
{
    void ConsumeInput(float value);
    void SetEntity(Entity e);
}
