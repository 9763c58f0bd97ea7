using System.Reflection;

/// <summary>
/// Caces a result of injectables extraction from T type
/// </summary>
/// <typeparam name="T"></typeparam>
public static class InjectionCache<T>
{
    /// <summary>
    /// Computed once per T on first access, then shared by every caller for that T.
    /// </summary>
    public static readonly PropertyInfo[] Injectables;

    static InjectionCache()
    {
        Injectables = InjectionUtil.ExtractInjectables(typeof(T));
    }
}
