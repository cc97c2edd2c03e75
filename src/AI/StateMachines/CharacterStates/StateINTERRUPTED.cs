/*
 * Short hit-reaction state. It drops any pending attack and returns to IDLE as soon as the view's
 * animator stops playing. In the base hit handler, that is the hit animation started just before
 * switching here.
 */
using UnityEngine;

public class StateINTERRUPTED : AbstractStateMachineState
{
    public StateINTERRUPTED(StateMachine sm)
        : base(sm)
    {
        this.stateMachine = sm;
    }

    public override void EnterState()
    {
        this.StateType = CharacterStateType.INTERRUPTED;
        character.controller.currentAttack = null;
    }

    public override void StateUpdate()
    {
        if (!character.view.animator.playing)
        {
            stateMachine.SetState(CharacterStateType.IDLE);
        }
    }

    public override void ExitState()
    {
        character.controller.currentAttack = null;
    }

    public override void ProcessInputEvent(InputEvent e)
    {
    }
}
