/*
 * Dodge state that only sets its StateType; it reacts to no input or update, so leaving it takes
 * SetState or a base transition.
 */
using UnityEngine;

public class StateDODGE : AbstractStateMachineState
{
    public StateDODGE(StateMachine sm)
        : base(sm)
    {
        this.stateMachine = sm;
    }

    public override void EnterState()
    {
        this.StateType = CharacterStateType.DODGE;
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
