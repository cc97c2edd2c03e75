/*
 * Names one attack animation and the moment it plays: begin, hit or miss.
 */
using System;

[Serializable]
public class AttackDefinitionAnimation
{
    public enum TRIGGER
    {
        OnBegin,
        OnHit,
        OnMiss
    }

    public TRIGGER trigger;
    public string animation = string.Empty;
}
