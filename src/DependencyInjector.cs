/*
 * Keeps a map from injectable types to the objects that satisfy them, and writes those objects
 * into properties marked with InjectAttribute. Definitions are added first through AddDefinition,
 * which refuses types lacking InjectableAttribute. TryInjectGameObject or TryInjectObject then
 * finds the marked properties through InjectionUtil and fills each one in TryInjectProperty. The
 * constructor registers the injector under IDependencyInjector, so injected objects can receive
 * the injector itself.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class DependencyInjector : IDependencyInjector
{
    private Dictionary<Type, object> injectionDefinitions;

    public DependencyInjector()
    {
        injectionDefinitions = new Dictionary<Type, object>();
        AddDefinition(typeof(IDependencyInjector), this);
    }

    /// <summary>
    /// Defines injection type and property
    /// </summary>
    /// <param name="type"></param>
    /// <param name="obj"></param>
    public void AddDefinition(System.Type type, object obj)
    {
        if (type.GetCustomAttribute<InjectableAttribute>() == null)
        {
            Debug.LogError("DependencyInjector: Cannot add definition for non-Injectable type");
            return;
        }
        // Registering a type a second time replaces the earlier object, so the last registration
        // wins.
        if (injectionDefinitions.ContainsKey(type))
        {
            Debug.Log("DependencyInjector: Overriding " + type);
            injectionDefinitions.Remove(type);
            injectionDefinitions.Add(type, obj);
        }
        else
        {
            Debug.Log("DependencyInjector: Defining " + type);
            injectionDefinitions.Add(type, obj);
        }
    }

    public void AddDefinition<T>(object obj)
	{
        AddDefinition(typeof(T), obj);
	}

    /// <summary>
    /// Tries injecting all IInjectableObjects in the gameObject hierarchy
    /// </summary>
    /// <param name="g"></param>
    public void TryInjectGameObject(GameObject g)
    {
        // Passing true includes inactive objects, so components that are disabled when this runs
        // still receive their dependencies.
        IInjectableObject[] injectableObjects = g.GetComponentsInChildren<IInjectableObject>(true);
        foreach (IInjectableObject obj in injectableObjects)
        {
            TryInjectObject(obj);
        }
    }

    /// <summary>
    /// Tries injecting all Injectable properties [Inject] for object.
    /// </summary>
    /// <param name="obj"></param>
    public void TryInjectObject(IInjectableObject obj)
    {
        // Properties are read from the runtime type, so marked properties declared on a derived
        // class are filled as well.
        var injectables = InjectionUtil.ExtractInjectables(obj.GetType());
        foreach (var pinfo in injectables)
        {
            TryInjectProperty(pinfo, obj);
        }
    }

    public bool TryInjectProperty(PropertyInfo propertyInfo, IInjectableObject component)
    {
        // A failing property is reported and skipped, and TryInjectObject still goes on to the
        // object's remaining properties.
        if (!propertyInfo.CanWrite)
        {
            Debug.LogError("Injection Error: " + propertyInfo.Name + " can not be written to");
            return false;
        }

        Type t = propertyInfo.PropertyType;
        if (t.GetCustomAttribute<InjectableAttribute>() == null)
        {
            Debug.LogError("Injection Error: Trying to inject not Injectable Type " + t.Name);
            return false;
        }
        
        // The first entry whose registered key type fits the property wins, in dictionary
        // enumeration order. For example, an ISoundLibrary property accepts an object registered
        // under ISoundLibrary or under any type that implements it. The check uses the key type,
        // not the stored object's own type.
        foreach (var kvp in injectionDefinitions)
        {
            Type injectableKvp = kvp.Key;
            object injectionObj = kvp.Value;
            // The registered key type must fit the property's type.
            if (t.IsAssignableFrom(injectableKvp))
            {
                propertyInfo.SetValue(component, injectionObj);
                return true;
            }
        }
        Debug.LogError("Injection failed, non defined type " + t.Name);
        return false;
    }

    protected static bool InheritsFrom(Type type, Type baseType)
    {
        return baseType.IsAssignableFrom(type);
    }
}
