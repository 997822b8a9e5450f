using System;

/// <summary>
/// Used to annotate delegates that will be marshalled back to native code. This is required when using IL2CPP.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
    /// <summary>
    /// The type argument is accepted but never stored; the constructor keeps nothing.
    /// </summary>
    public MonoPInvokeCallbackAttribute(Type type) { }
}
