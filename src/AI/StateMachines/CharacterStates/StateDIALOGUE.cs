/*
 * Dialogue state: the character stands in the looping Idle animation with its movement cleared,
 * until a move or stop input sends it to WALK or IDLE.
 */
using UnityEngine;

public class StateDIALOGUE : AbstractStateMachineState
{
    public StateDIALOGUE(StateMachine sm)
        : base(sm)
    {
        this.stateMachine = sm;
    }

    public override void EnterState()
    {
        this.StateType = CharacterStateType.DIALOGUE;
        this.character.view.PlayAnimation("Idle", true);
        // Clears any move direction carried over from the state before the dialogue.
        this.character.controller.moveDirection = Vector3.zero;
    }

    public override void StateUpdate()
    {

    }
    public override void ExitState()
    {

    }

    public override void ProcessInputEvent(InputEvent e)
    {

        // Unlike IDLE, a move event goes to WALK here without checking that moveDirection is
        // non-zero.
        if(e.type == InputEventType.IsMoving)
        {
            this.ToWALK();
        }
        else if(e.type == InputEventType.IsStopping)
        {

            this.ToIDLE();

        }

        
    }
}
