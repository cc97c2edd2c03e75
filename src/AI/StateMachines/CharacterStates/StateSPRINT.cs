/*
 * Sprint state with no behaviour beyond setting StateType; input and updates are ignored until
 * SetState or a transition leaves it.
 */
using UnityEngine;

public class StateSPRINT : AbstractStateMachineState
{
    public StateSPRINT(StateMachine sm)
        : base(sm)
    {
        this.stateMachine = sm;
    }

    public override void EnterState()
    {
        this.StateType = CharacterStateType.SPRINT;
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
