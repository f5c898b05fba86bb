/*
 * Empty marker attribute for classes, carrying no data or constructor logic.
 */
using System;

namespace HotIL
{
    [AttributeUsage(AttributeTargets.Class)]
    public class Fix_Auto : Attribute
    {

    }
}
