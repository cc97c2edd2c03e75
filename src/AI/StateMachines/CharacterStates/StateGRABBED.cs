/*
 * Grabbed state that only sets its StateType; it ignores input and updates, so something else must
 * call SetState or a transition.
 */
using UnityEngine;

public class StateGRABBED : AbstractStateMachineState
{
    public StateGRABBED(StateMachine sm)
        : base(sm)
    {
        this.stateMachine = sm;
    }

    public override void EnterState()
    {
        this.StateType = CharacterStateType.GRABBED;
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
}
