using System;

/// <summary>
/// Defines if type is injectable
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
public class InjectableAttribute : Attribute { }
