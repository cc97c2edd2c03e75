/*
 * Holds a character's faction, stat values, health and attack list. Attacks can be looked up by
 * name or by position among the enabled attacks.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class CharacterStats : CharacterComponent
{
    Dictionary<string, AttackDefinition> _attacksByID;

    public Game.FACTIONS faction = Game.FACTIONS.NEUTRAL;
    //STATS
    public float speed = 1;
    public float resistance = 1;
    public float strength = 1;
    public float agility = 1;

    public List<AttackDefinition> attacks = new List<AttackDefinition>();
    //STATE
    public float health = 100;

#region Attacks

    /// <summary>
    /// Built once, on the first name lookup, from the attacks list as it is at that moment; later
    /// list changes are not indexed, and for duplicate names the last entry wins.
    /// </summary>
    void InitDictionary()
    {
        if (_attacksByID == null)
        {
            _attacksByID = new Dictionary<string, AttackDefinition>();

            foreach (var item in attacks)
            {
                _attacksByID[item.name] = item;
            }
        }
    }

    public AttackDefinition GetAttack(string attackID)
    {
        InitDictionary();

        if (_attacksByID.ContainsKey(attackID))
        {
            return _attacksByID[attackID];
        }
        return null;
    }

    /// <summary>
    /// Unlike the name lookup, this counts only enabled attacks: with [A on, B off, C on], index 1
    /// returns C, and an index past the last enabled attack returns null.
    /// </summary>
    public AttackDefinition GetAttack(int index)
    {
        int counter = 0;
        foreach (var item in attacks)
        {
            if (!item.enabled)
                continue;
            if(counter == index)
                return item;
            counter++;
        }
        return null;
    }
    
    #endregion
}
