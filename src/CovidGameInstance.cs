/*
 * Extends the base instance setup. After the persistent instance objects are spawned, it registers
 * with the injector the first component found for each of several service interfaces, then injects
 * dependencies into every instance object. Registration comes first so the instance objects can
 * receive each other.
 */
using UnityEngine;

public class CovidGameInstance : GameInstance
{
    protected override void OnInstanceObjectsSpawned()
    {
        base.OnInstanceObjectsSpawned();

        AddInjectionDefinitionIfPresent<ISoundLibrary>();
        AddInjectionDefinitionIfPresent<ITextLibrary>();
        AddInjectionDefinitionIfPresent<IDatabase>();
        AddInjectionDefinitionIfPresent<IUtilityFactory>();
        AddInjectionDefinitionIfPresent<IGameInfo>();
        AddInjectionDefinitionIfPresent<ISceneTransitionEffects>();
        AddInjectionDefinitionIfPresent<IMusicPlayer>();

        foreach(GameObject obj in instanceObjects)
        {
            injector.TryInjectGameObject(obj);
        }
    }

    private void AddInjectionDefinitionIfPresent<T>() where T : class
    {
        T obj = FindInInstanceObjects<T>();
        if (obj != null)
        {
            injector.AddDefinition(typeof(T), obj);
        }
    }

    /// <summary>
    /// Searches the instance objects in spawn order and returns the first component implementing T,
    /// or null, in which case that interface gets no definition.
    /// </summary>
    private T FindInInstanceObjects<T>() where T : class
    { 
        foreach (GameObject obj in instanceObjects)
        {
            T comp = obj.GetComponent<T>();
            if (comp != null)
            {
                return comp;
            }
        }
        return null;
    }
}
