// Stand-in for Unity's Inspector attributes; they only mark fields.
using System;

namespace UnityEngine;

[AttributeUsage(AttributeTargets.Field)]
public class TooltipAttribute : Attribute
{
    public readonly string tooltip;

    public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
}

[AttributeUsage(AttributeTargets.Field)]
public class HideInInspector : Attribute { }
