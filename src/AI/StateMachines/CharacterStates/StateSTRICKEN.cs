/*
 * Hit-settling state, used mainly through ToSTRIKEN. It decides whether a blocked hit still lands
 * and passes the result to the character's hitbox; entering the state clears any pending attack.
 */
using UnityEngine;

public class StateSTRICKEN : AbstractStateMachineState
{
    public StateSTRICKEN(StateMachine sm)
        : base(sm)
    {
        this.stateMachine = sm;
    }

    public override void EnterState()
    {
        this.StateType = CharacterStateType.STRICKEN;
        character.controller.currentAttack = null;
    }

    public override void StateUpdate()
    {

    }
    public override void ExitState()
    {
        
    }

    public override void ProcessInputEvent(InputEvent e)
    {
        
    }

    public override HitEventArgs ToSTRIKEN(Character attacker, HitEventArgs e, Character target)
    {
        if(e.Result == HitResult.BLOCKED)
        {
            // A block fails against an attack marked inparable, or when attacker and target
            // sprites share the same x scale, that is, when both face the same way.
            if(e.Attack.inparable || attacker.view.sprite.transform.localScale.x == target.view.sprite.transform.localScale.x)
            {
                e.Result = HitResult.HIT;
            }
        }
        return this.character.hitbox.OnHitTaken(attacker, e, target);
    }
}
