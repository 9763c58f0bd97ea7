/*
 * Collects every method marked with CheatAttribute on components that implement ICheatDefiner in
 * all loaded scenes, and pairs each with its owning component in a CheatInfo that can label and
 * invoke it. FindAllCheats walks each scene's root objects, gathers cheat definers from their
 * hierarchies, then reflects over the methods of each definer's runtime type. Invoking a CheatInfo
 * calls the method only when it takes no parameters.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

[AttributeUsage(AttributeTargets.Method)]
public class CheatAttribute : Attribute {}


public class CheatFinder
{
    public static CheatInfo[] FindAllCheats()
    {
        List<CheatInfo> l = new();
        // Find all cheat definers in all scenes
        for (int i = 0; i < SceneManager.sceneCount; i++)
        {
            Scene scene = SceneManager.GetSceneAt(i);
            GameObject[] gs = scene.GetRootGameObjects();
            foreach (GameObject g in gs)
            {
                // Without the includeInactive argument, components on inactive objects are
                // skipped, so their cheats are not listed.
                ICheatDefiner[] cheatDefiners = g.GetComponentsInChildren<ICheatDefiner>();
                if(cheatDefiners.Length > 0)
                {
                    foreach (ICheatDefiner cheatDefiner in cheatDefiners)
                    {
                        // Find all cheats in all cheat definers
                        Type type = cheatDefiner.GetType();
                        // GetMethods with no binding flags returns only public methods, inherited
                        // ones included, so a non-public method with CheatAttribute is never
                        // found.
                        MethodInfo[] methodInfos = type.GetMethods();
                        foreach (MethodInfo methodInfo in methodInfos)
                        {
                            CheatAttribute cheatAtribute = methodInfo.GetCustomAttribute<CheatAttribute>();
                            if(cheatAtribute != null)
                            {
                                // Add cheat info to a list
                                CheatInfo c = new()
                                {
                                    MethodInfo = methodInfo,
                                    Object = cheatDefiner
                                };
                                l.Add(c);
                            }
                        }
                    }
                }
            }
        }

        return l.ToArray();
    }
}

public struct CheatInfo
{
    public MethodInfo MethodInfo;
    public object Object;

    public override string ToString()
    {
        // Unity objects are labelled by their name, giving for example "Player: GiveLives"; other
        // objects fall back to ToString.
        if (Object is UnityEngine.Object uObj)
        {
            return uObj.name + ": " + MethodInfo.Name;
        }
        return Object.ToString() + ": " + MethodInfo.Name;
    }

    public void Invoke()
    {
        // Arguments cannot be supplied here, so a parameterised cheat is logged as an error
        // instead of being called.
        if (MethodInfo.GetParameters().Length == 0)
        {
            MethodInfo.Invoke(Object, null);
        }
        else
        {
            Debug.LogError("Cannot invoke method with parameteres");
        }
    }
}
