/*
 * Empty attribute whose constructor takes a type and keeps nothing.
 */
using System;

public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
    public MonoPInvokeCallbackAttribute(Type type)
    {
    }
}
