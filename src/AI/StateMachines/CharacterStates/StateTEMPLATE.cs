/*
 * Template state that sets its StateType and plays the looping Idle animation; it ignores input
 * and updates. StateMachine registers it under TEMPLATE.
 */
using UnityEngine;

public class StateTEMPLATE : AbstractStateMachineState
{
    public StateTEMPLATE(StateMachine sm)
        : base(sm)
    {
        this.stateMachine = sm;
    }

    public override void EnterState()
    {
        this.StateType = CharacterStateType.TEMPLATE;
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

    }
}
