/*
 * Knock-out state: on entry the character loses its agent and becomes a kinematic, gravity-free
 * trigger body, then the state counts time. An EVIL character becomes grabbable by GOOD after 2
 * seconds, and a GOOD one recovers to IDLE after 10. Every transition hook except ToEAT and
 * ToDialogue is emptied, and hits come back unchanged with no damage.
 */
using UnityEngine;

public class StateKO : AbstractStateMachineState
{

    private float _time;
    private bool _grabbable;
    

    public StateKO(StateMachine sm)
        : base(sm)
    {
        this.stateMachine = sm;
    }

    public override void EnterState()
    {
        this.StateType = CharacterStateType.KO;
        this.character.view.characterCollider.enabled = false;
        this.character.view.agent.enabled = false;
        
        // Reuses an existing Rigidbody or adds one. Kinematic with no gravity keeps physics from
        // moving the body while its collider acts only as a trigger.
        Rigidbody rb = character.GetComponent<Rigidbody>();
        if (rb == null)
        {
            rb = character.gameObject.AddComponent<Rigidbody>();
        }
        rb.isKinematic = true;
        rb.useGravity = false;
        character.view.characterCollider.isTrigger = true;
        character.view.characterCollider.enabled = true;
        _time = 0;
    }

    public override void StateUpdate()
    {
        _time += Time.deltaTime;

        // _grabbable limits this setup to one run per instance, because EnterState does not reset
        // it.
        if (_time > 2 && !_grabbable && character.stats.faction == Game.FACTIONS.EVIL)
        {
            ItemCharacter it = character.gameObject.GetComponent<ItemCharacter>();
            if (it == null)
            {
                it = character.gameObject.AddComponent<ItemCharacter>();
            }
            it.grabbable = true;
            it.grabbableBy = Game.FACTIONS.GOOD;
            it.grabbableStrengthNeeded = 1.4f;
            _grabbable = true;
        }
        else if(character.stats.faction == Game.FACTIONS.GOOD && _time > 10)
        {
            // Calls SetState directly because this state's ToIDLE is empty. The agent is
            // re-enabled here because EnterState turned it off.
            this.character.view.agent.enabled = true;
            stateMachine.SetState(CharacterStateType.IDLE);
        }
    }
    public override void ExitState()
    {
        character.controller.currentAttack = null;
    }

    public override void ProcessInputEvent(InputEvent e)
    {
        // Each input adds 0.1 seconds, so 30 inputs bring a GOOD character's 10-second recovery
        // about 3 seconds closer.
        _time += 0.1f;
    }

    public override void ToIDLE()
    {

    }

    public override void ToWALK()
    {
    }

    public override void ToRUN()
    {
    }

    public override void ToSPRINT()
    {
    }

    public override void ToPARRY()
    {
    }

    public override void ToDODGE()
    {
    }

    public override HitEventArgs ToSTRIKEN(Character attacker, HitEventArgs e, Character target)
    {
        return e;
        
    }

    public override void ToINTERRUPTED()
    {

    }

    public override void ToSTUNNED()
    {

    }

    public override void ToGRABBED()
    {
    }

    public override void ToTAKE()
    {
    }

    public override void ToATTACK()
    {
    }

    public override void ToGRAB()
    {
    }

    public override void ToKO()
    {
    }
}
