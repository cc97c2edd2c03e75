/*
 * Grab state with no behaviour of its own; it sets StateType and stays until SetState or a base
 * transition moves it on.
 */
using UnityEngine;

public class StateGRAB : AbstractStateMachineState
{
    public StateGRAB(StateMachine sm)
        : base(sm)
    {
        this.stateMachine = sm;
    }

    public override void EnterState()
    {
        this.StateType = CharacterStateType.GRAB;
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
