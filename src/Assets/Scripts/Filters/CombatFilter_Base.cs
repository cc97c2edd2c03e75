/*
 * Base class for hit filters. While enabled, a component registers with the CharacterHitbox on the
 * same GameObject, and it unregisters when disabled, through virtual hooks that subclasses can
 * replace. The default handlers pass hit data through unchanged.
 */
using UnityEngine;

public class CombatFilter_Base : MonoBehaviour
{
    void OnEnable()
    {
        FuckUnityOnEnable();
    }

    void OnDisable()
    {
        FuckUnityOnDisable();
    }

    protected virtual void FuckUnityOnEnable()
    {
        GetComponent<CharacterHitbox>().OnHitEvents_Subscribe(this);
    }

    protected virtual void FuckUnityOnDisable()
    {
        GetComponent<CharacterHitbox>().OnHitEvents_Unsubscribe(this);
    }

    public virtual HitEventArgs OnHitTaken(Character attacker, HitEventArgs e, Character target)
    {
        return e;
    }

    public virtual HitEventArgs OnHitInflicted(Character attacker, HitEventArgs e, Character target)
    {
        return e;
    }
}
