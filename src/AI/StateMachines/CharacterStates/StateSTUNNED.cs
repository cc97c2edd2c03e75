/*
 * Stun state: disables collider and agent, waits a random 2 to 5 seconds, plays GetUpFront once,
 * then returns to IDLE when that animation ends. Hits during the stun come back unchanged and deal
 * no damage.
 */
using UnityEngine;

public class StateSTUNNED : AbstractStateMachineState
{
    private float _timer;
    private float stunDuration;
    private bool isGettingUp;
    public StateSTUNNED(StateMachine sm)
        : base(sm)
    {
        this.stateMachine = sm;
    }

    public override void EnterState()
    {
        this.StateType = CharacterStateType.STUNNED;
        
        this.character.view.characterCollider.enabled = false;
        this.character.view.agent.enabled = false;
        isGettingUp = false;
        stunDuration = Random.Range(2.0f, 5.0f);
        _timer = Time.time;

        // At zero or less health it goes straight to KO. That nested switch runs this state's
        // ExitState, which re-enables collider and agent before KO's entry turns them off again.
        if (character.stats.health <= 0)
        {
            ToKO();
        }
    }

    public override void StateUpdate()
    {
        // isGettingUp splits the state into two phases so the get-up animation starts only once.
        if (isGettingUp)
        {
            if (!character.view.animator.IsPlaying("GetUpFront"))
            {
                this.ToIDLE();

            }
            
        }
        else if (Time.time - _timer > stunDuration)
        {
            TryGetUp();
        }

        
    }
    public override void ExitState()
    {
        this.character.view.characterCollider.enabled = true;
        this.character.view.agent.enabled = true;
        character.controller.currentAttack = null;

    }

    public override void ProcessInputEvent(InputEvent e)
    {

    }

    private void TryGetUp()
    {
        this.isGettingUp = true;
        character.view.PlayAnimation("GetUpFront", false);
    }

    public override HitEventArgs ToSTRIKEN(Character attacker, HitEventArgs e, Character target)
    {
        return e;
        
    }
}
