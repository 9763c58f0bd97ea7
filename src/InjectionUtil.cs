/*
 * Finds the public properties of a type that carry InjectAttribute, so the injector knows which
 * properties to fill.
 */
using System.Collections.Generic;
using System.Reflection;

public static class InjectionUtil
{
    /// <summary>
    /// Extracts all properties marked with [Inject] 
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
	public static PropertyInfo[] ExtractInjectables(System.Type type)
    {
        // GetProperties with no flags returns only public properties, so a non-public property
        // marked with InjectAttribute is never returned. Set-only properties such as
        // InjectSoundLibrary are included.
        PropertyInfo[] pinfos = type.GetProperties();

        List<PropertyInfo> pinfosList = new List<PropertyInfo>();
        foreach (PropertyInfo pinfo in pinfos)
        {
            if(pinfo.GetCustomAttribute<InjectAttribute>() != null)
            {
                pinfosList.Add(pinfo);
            }
        }
        return pinfosList.ToArray();
    }

}
