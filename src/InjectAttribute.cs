/*
 * Marks a public property that DependencyInjector fills with a registered object.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Property)]
public class InjectAttribute : Attribute { }
