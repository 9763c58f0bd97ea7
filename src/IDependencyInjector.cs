/*
 * Injector that registers objects by type and fills the dependencies of game objects or injectable
 * objects.
 */
using System;
using UnityEngine;

[Injectable]
public interface IDependencyInjector
{

    void AddDefinition(Type type, object obj);
    void TryInjectGameObject(GameObject g);
    void TryInjectObject(IInjectableObject obj);
}
