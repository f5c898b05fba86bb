using System;

/// <summary>
/// Marks a method or accessor that a hotfix may replace.
/// </summary>
[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
public class FixAttribute : Attribute
{
}
