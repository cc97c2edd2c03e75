/*
 * Parry state: holds the looping Parry animation and lets movement input only turn the sprite.
 * Incoming hits start as BLOCKED, so the STRICKEN step decides whether they get through.
 */
using UnityEngine;

public class StatePARRY : AbstractStateMachineState
{
    public StatePARRY(StateMachine sm)
        : base(sm)
    {
        this.stateMachine = sm;
    }

    public override void EnterState()
    {
        this.StateType = CharacterStateType.PARRY;
        character.view.PlayAnimation("Parry", true);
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
        if(e.type == InputEventType.IsParryOff)
        {
            this.ToIDLE();
        }
        else if(e.type == InputEventType.IsMoving)
        {
            this.ToWALK();
        }
    }

    public override void ToWALK()
    {
        if (character.controller.moveDirection.x != 0)
        {
            // Example: moving left with an x scale of 1 sets the x scale to the sign of
            // lookDirection.x; Mathf.Sign gives 1 for 0.
            if (character.view.sprite.transform.localScale.x != character.controller.moveDirection.x)
            {
                character.view.sprite.transform.localScale = new Vector3(Mathf.Sign(character.controller.lookDirection.x), character.view.sprite.transform.localScale.y, character.view.sprite.transform.localScale.z);
            }
        }
    }

    public override HitEventArgs ToSTRIKEN(Character attacker, HitEventArgs e, Character target)
    {
        e.Result = HitResult.BLOCKED;
        // If the STRICKEN step turns the hit into a HIT, base.ToSTRIKEN runs that step again and
        // applies damage; otherwise nothing changes.
        e = this.stateMachine.OnHitState.ToSTRIKEN(attacker, e, target);
        if (e.Result != HitResult.BLOCKED)
        {
            return base.ToSTRIKEN(attacker, e, target);
        }
        return e;
        
    }
}
