/*
 * Builds a damage multiplier from hits taken and spends it on the next hit dealt. Each hit taken
 * adds 1 and restarts a 10-second reset timer. So three hits taken inside that window make the
 * next attack deal 4× its base damage, after which the multiplier returns to 1.
 */
using UnityEngine;

public class CombatFilter_Bambino : CombatFilter_Base
{
    int bambinoHitMultiplier = 1;
    float resetMultiplierTimer = 10f;

    public override HitEventArgs OnHitTaken(Character attacker, HitEventArgs e, Character target)
    {
        CancelInvoke("ResetBambinoMultiplier");
        Invoke("ResetBambinoMultiplier", resetMultiplierTimer);

        bambinoHitMultiplier++;

        return e;
    }

    public override HitEventArgs OnHitInflicted(Character attacker, HitEventArgs e, Character target)
    {
        e.FiltredDamage = e.Attack.damage * bambinoHitMultiplier;

        bambinoHitMultiplier = 1;

        return e;
    }

    void ResetBambinoMultiplier()
    {
        bambinoHitMultiplier = 1;
    }
}
