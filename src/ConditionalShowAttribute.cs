/*
 * Lets a field, property, class or struct carry the name of a source member, plus a boolean flag.
 * Both values are only stored here for whatever reads the attribute; the shorter constructor sets
 * the flag to false.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Class | AttributeTargets.Struct, Inherited = true)]
public class ConditionalShowAttribute : PropertyAttribute
{
    public string ConditionalSourceField = string.Empty;
    public bool HideInInspector = false;

    public ConditionalShowAttribute(string conditionalSourceField)
    {
        this.ConditionalSourceField = conditionalSourceField;
        this.HideInInspector = false;
    }

    public ConditionalShowAttribute(string conditionalSourceField, bool hideInInspector)
    {
        this.ConditionalSourceField = conditionalSourceField;
        this.HideInInspector = hideInInspector;
    }
}
