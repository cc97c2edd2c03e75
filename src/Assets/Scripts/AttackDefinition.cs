using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class AttackDefinition
{
    public string name = string.Empty;
    public bool enabled = true;

    public float damage;
    public float cooldownMin;
    public float cooldownMax;
    public bool inparable;

    public AudioClip audioClip;

    public List<AttackDefinitionAnimation> animations = new List<AttackDefinitionAnimation>();
    // Frame of the OnBegin animation on which the blow lands
    public int actionFrame;
}
