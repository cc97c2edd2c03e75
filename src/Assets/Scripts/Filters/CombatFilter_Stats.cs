/*
 * Applies a temporary stat bonus to the Character on the same GameObject. Init schedules the bonus
 * after delay seconds and its removal after duration seconds, both counted from the Init call.
 * Removal also destroys the component. The enable hook is overridden with nothing, so this filter
 * never joins the hitbox filter chain.
 */
using UnityEngine;

public class CombatFilter_Stats : CombatFilter_Base
{
    Character myCharacter;

    bool statsApplied = false;

    float speed;
    float resistance;
    float strength;
    float agility;

    protected override void FuckUnityOnEnable()
    {

    }

    protected override void FuckUnityOnDisable()
    {
        // Disabling cancels any pending apply or remove call before undoing a bonus that was
        // applied.
        CancelInvoke();
        RemoveModifiers();
    }

    public void Init(float duration, float _speed = 0, float _resistance = 0, float _strength = 0, float _agility = 0, float delay = 0)
    {
        speed = _speed;
        resistance = _resistance;
        strength = _strength;
        agility = _agility;

        Invoke("ApplyModifiers", delay);
        Invoke("RemoveModifiers", duration);
    }

    void ApplyModifiers()
    {
        // The flag keeps the bonus from being added twice, or subtracted when it was never added.
        if (statsApplied)
            return;

        myCharacter = GetComponent<Character>();

        myCharacter.stats.speed += speed;
        myCharacter.stats.resistance += resistance;
        myCharacter.stats.strength += strength;
        myCharacter.stats.agility += agility;

        statsApplied = true;
    }

    void RemoveModifiers()
    {
        if (!statsApplied)
            return;

        myCharacter = GetComponent<Character>();

        myCharacter.stats.speed -= speed;
        myCharacter.stats.resistance -= resistance;
        myCharacter.stats.strength -= strength;
        myCharacter.stats.agility -= agility;

        statsApplied = false;
        Destroy(this);
    }
}
