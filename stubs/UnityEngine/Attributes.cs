// Stand-in for Unity's Inspector attributes; they only mark fields.
using System;

namespace UnityEngine;

[AttributeUsage(AttributeTargets.Field)]
public class TooltipAttribute : Attribute
{
    public TooltipAttribute(string tooltip) { }
}

[AttributeUsage(AttributeTargets.Field)]
public class HideInInspector : Attribute { }
