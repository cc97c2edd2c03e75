/*
 * Eating state: on entry it starts eating the controller's current item and subscribes to that
 * item's OnEated event. It returns to IDLE when the item reports it was eaten or after 3 seconds,
 * whichever comes first. On exit it heals 50 if an item is still set.
 */
using UnityEngine;

public class StateEAT : AbstractStateMachineState
{
    private float _time;

    public StateEAT(StateMachine sm)
        : base(sm)
    {
        this.stateMachine = sm;
    }

    public override void EnterState()
    {
        this.StateType = CharacterStateType.EAT;
        _time = 0;
        this.character.view.PlayAnimation("Idle", true);
        if (this.character.controller.currentEatingItem != null)
        {
            character.controller.currentEatingItem.OnEated += hOnEated;
            character.controller.currentEatingItem.Eat();
        }
    }

    public override void StateUpdate()
    {
        _time += Time.deltaTime;
        // Timer fallback: with no item, or one that never raises OnEated, the state still ends
        // after 3 seconds.
        if (_time > 3)
        {
            this.stateMachine.SetState(CharacterStateType.IDLE);
        }
    }
    public override void ExitState()
    {
        if (this.character.controller.currentEatingItem != null)
        {
            this.character.stats.health += 50;
            // Unsubscribing on exit keeps a later OnEated from this item from pulling the
            // character out of some other state.
            this.character.controller.currentEatingItem.OnEated -= hOnEated;
        }
    }

    public override void ProcessInputEvent(InputEvent e)
    {
    }

    /// <summary>
    /// Adds the item's name to the hitbox's eatable filter and then switches to IDLE. That switch
    /// runs ExitState, which heals and unsubscribes.
    /// </summary>
    public void hOnEated(Item item)
    {
        if (this.character.controller.currentEatingItem == null)
        {
            return;
        }
        this.character.hitbox.AddEatableFilter(this.character.controller.currentEatingItem.name);
        this.stateMachine.SetState(CharacterStateType.IDLE);
    }
}
