/*
 * Keeps an ordered list of combat filters for a character and passes hit data through them, once
 * for hits the character takes and once for hits it deals. Filters add and remove themselves
 * through the subscribe methods. Each filter receives the result of the one before it, and the
 * last filter's result goes back to the caller. The helper methods attach timed stat filters as
 * new components on the same GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterHitbox : CharacterComponent
{
    List<CombatFilter_Base> CombatFilters;

    #region Reactive Combat Filters

    public void OnHitEvents_Subscribe(CombatFilter_Base filter)
    {
        // The list is created here as well as in Awake, so a filter that subscribes or
        // unsubscribes before Awake still finds it.
        if (CombatFilters == null)
            CombatFilters = new List<CombatFilter_Base>();

        CombatFilters.Add(filter);
    }

    public void OnHitEvents_Unsubscribe(CombatFilter_Base filter)
    {
        if (CombatFilters == null)
            CombatFilters = new List<CombatFilter_Base>();

        CombatFilters.Remove(filter);
    }

    public HitEventArgs OnHitTaken(Character attacker, HitEventArgs e, Character target)
    {
        if (CombatFilters.Count == 0)
            return e;

        return RecursivelyProcessOnHitTaken(0, attacker, e, target);
    }

    /// <summary>
    /// Chains filters in list order: with filters A and B the result is
    /// B.OnHitTaken(A.OnHitTaken(e)), and recursion depth equals the filter count.
    /// </summary>
    HitEventArgs RecursivelyProcessOnHitTaken(int counter, Character attacker, HitEventArgs e, Character target)
    {
        if (counter < CombatFilters.Count - 1)
            return RecursivelyProcessOnHitTaken(counter + 1, attacker, CombatFilters[counter].OnHitTaken(attacker, e, target), target);

        return CombatFilters[counter].OnHitTaken(attacker, e, target);
    }

    public HitEventArgs OnHitInflicted(Character attacker, HitEventArgs e, Character target)
    {
        if (CombatFilters.Count == 0)
            return e;

        return RecursivelyProcessOnHitInflicted(0, attacker, e, target);
    }

    HitEventArgs RecursivelyProcessOnHitInflicted(int counter, Character attacker, HitEventArgs e, Character target)
    {
        if (counter < CombatFilters.Count - 1)
            return RecursivelyProcessOnHitInflicted(counter + 1, attacker, CombatFilters[counter].OnHitInflicted(attacker, e, target), target);

        return CombatFilters[counter].OnHitInflicted(attacker, e, target);
    }

    #endregion

    #region specific Reactives

    public void AddStatsFilter(float duration, float speed = 0, float resistance = 0, float strength = 0, float agility = 0, float delay = 0)
    {
        // Each call adds a separate component, so repeated calls stack their bonuses.
        gameObject.AddComponent<CombatFilter_Stats>().Init(duration, speed, resistance, strength, agility, delay);
    }

    public void AddEatableFilter(string eatable)
    {
        // Matched by substring with beancan checked first: beancan gives +1 speed for 5 s, beer
        // gives +1 resistance, strength and agility for 5 s, and any other name adds nothing.
        if (eatable.Contains("beancan"))
            gameObject.AddComponent<CombatFilter_Stats>().Init(5f, 1f, 0f, 0f, 0f, 0f);
        else if (eatable.Contains("beer"))
            gameObject.AddComponent<CombatFilter_Stats>().Init(5f, 0f, 1f, 1f, 1f, 0f);

    }

    #endregion

    #region Unity Functions

    void Awake()
    {
        if (CombatFilters == null)
            CombatFilters = new List<CombatFilter_Base>();
    }

    void Start()
    {

    }

    #endregion
}
