/*
 * Idle state: plays the looping Idle animation and turns move, attack, parry, eat and dialogue
 * inputs into the matching base transitions. It ignores every other input type.
 */
using UnityEngine;

public class StateIDLE : AbstractStateMachineState
{
    public StateIDLE(StateMachine sm)
        : base(sm)
    {
        this.stateMachine = sm;
    }

    public override void EnterState()
    {
        this.StateType = CharacterStateType.IDLE;
        character.view.PlayAnimation("Idle", true);
        
    }

    public override void StateUpdate()
    {

    }
    public override void ExitState()
    {

    }

    public override void ProcessInputEvent(InputEvent e)
    {
        if(e.type == InputEventType.IsMoving)
        {
            // A move event with a zero direction keeps the character idle; WALK makes the reverse
            // check to drop back here.
            if(this.character.controller.moveDirection != Vector3.zero)
            {
                this.ToWALK();
            }
        }
        else if (e.type == InputEventType.Attack)
        {
            this.ToATTACK();
        }
        else if (e.type == InputEventType.IsParryOn)
        {
            this.ToPARRY();
        }
        else if (e.type == InputEventType.IsEating)
        {
            this.ToEAT();
        }
        else if (e.type == InputEventType.StartDialogue)
        {
            this.ToDialogue();
        }
    }
}
