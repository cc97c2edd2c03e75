/*
 * Take state that only sets StateType; it ignores input and updates, so an outside SetState or
 * transition ends it.
 */
using UnityEngine;

public class StateTAKE : AbstractStateMachineState
{
    public StateTAKE(StateMachine sm)
        : base(sm)
    {
        this.stateMachine = sm;
    }

    public override void EnterState()
    {
        this.StateType = CharacterStateType.TAKE;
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
