/*
 * Run state that only records its StateType; it handles no input or updates and waits for an
 * outside transition.
 */
using UnityEngine;

public class StateRUN : AbstractStateMachineState
{
    public StateRUN(StateMachine sm)
        : base(sm)
    {
        this.stateMachine = sm;
    }

    public override void EnterState()
    {
        this.StateType = CharacterStateType.RUN;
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
