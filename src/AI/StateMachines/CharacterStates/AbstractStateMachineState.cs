/*
 * Defines the base class for each character state, together with the enum naming every state.
 * StateMachine builds one instance of each subclass and gives it a reference back to the machine.
 * The machine then calls EnterState, StateUpdate and ExitState on whichever state is current, and
 * passes input to ProcessInputEvent. Each To* method asks the machine to switch to the named
 * state, and a subclass overrides one with an empty body to refuse that switch. ToSTRIKEN is the
 * shared hit handler: it lets the STRICKEN state settle the hit, applies damage and an animation,
 * then picks KO, STUNNED or INTERRUPTED.
 */
using UnityEngine;

public enum CharacterStateType
{
    ABSTRACT,
    TEMPLATE,
    IDLE,
    WALK,
    RUN,
    SPRINT,
    PARRY,
    DODGE,
    STRICKEN,
    INTERRUPTED,
    STUNNED,
    GRABBED,
    TAKE,
    ATTACK,
    GRAB,
    KO,
    EAT,
    DIALOGUE,
    MINIGAME
}

public abstract class AbstractStateMachineState
{
    public CharacterStateType StateType { get; set; }
    public Animation SpriteAnimation { get; set; }

    protected StateMachine stateMachine;
    protected Character character;

    /// <summary>
    /// The constructor reads sm.character, so the machine's character must already be set when
    /// InitStatesMap builds the states.
    /// </summary>
    public AbstractStateMachineState(StateMachine sm)
    {
        this.stateMachine = sm;
        this.character = sm.character;
    }

    /// <summary>
    /// Subclasses override this without calling base and set their own StateType, which the machine
    /// copies into its enter, update and exit event args.
    /// </summary>
    public virtual void EnterState()
    {
        this.StateType = CharacterStateType.ABSTRACT;
    }
    public virtual void StateUpdate() {}
    public virtual void ExitState() {}
    
    public virtual void ProcessInputEvent(InputEvent e) { }

    public virtual void ToIDLE()
    {
        this.stateMachine.SetState(CharacterStateType.IDLE);
        
    }

    public virtual void ToWALK()
    {
        this.stateMachine.SetState(CharacterStateType.WALK);
    }

    public virtual void ToRUN()
    {
        this.stateMachine.SetState(CharacterStateType.RUN);
    }

    public virtual void ToSPRINT()
    {
        this.stateMachine.SetState(CharacterStateType.SPRINT);
    }

    public virtual void ToPARRY()
    {
        this.stateMachine.SetState(CharacterStateType.PARRY);
    }

    public virtual void ToDODGE()
    {
        this.stateMachine.SetState(CharacterStateType.DODGE);
    }

    public virtual HitEventArgs ToSTRIKEN(Character attacker, HitEventArgs e, Character target)
    {
       
        // The STRICKEN step may change Result. Only a HIT deals damage; any other result leaves
        // damage at 0, so none of the hit states below is chosen for it.
        e = this.stateMachine.OnHitState.ToSTRIKEN(attacker, e, target);
        
        float damage =0;

        if (e.Result == HitResult.HIT)
        {
            float rawDamage = e.FiltredDamage;
            if (attacker.controller.currentWeaponItem != null)
            {
                rawDamage *= attacker.controller.currentWeaponItem.Attack();
            }
            // Example: FiltredDamage 10, weapon multiplier 2, strength 3 and resistance 1.5 give
            // 10 * 2 * 3 / 1.5 = 40. A resistance of 0 gives an infinite float, not an exception.
            damage = rawDamage * attacker.stats.strength / character.stats.resistance;
            this.character.stats.health -= damage;

            //Play animation

            if (attacker.view.sprite.transform.localScale.x == target.view.sprite.transform.localScale.x)
            {
                // The thresholds compare damage with health after it was reduced. From 100 health,
                // a 40-point hit leaves 60, and 40 > 30 picks FallRollBack when both sprites share
                // the same x scale.
                if (damage > character.stats.health / 2)
                {
                    this.character.view.PlayAnimation("FallRollBack", false);
                }
                else if (damage > character.stats.health / 3)
                {
                    this.character.view.PlayAnimation("FallBack", false);
                }
                else
                {
                    this.character.view.PlayAnimation("HitBack", false);
                }
            }
            else
            {
                if (damage > character.stats.health / 3)
                {
                    this.character.view.PlayAnimation("FallRollFront", false);
                }
                else
                {
                    this.character.view.PlayAnimation("HitFront", false);
                }
            }

        }
        // The KO check runs for every result, so a character already at 0 or less goes to KO even
        // on a blocked hit. In the 40-of-100 example, 40 > 60 / 3 sends the character to STUNNED.
        if(this.character.stats.health <= 0)
        {
            ToKO();
        }
        else if(damage > character.stats.health / 3)
        {
            ToSTUNNED();
        }
        else if (damage > 0)
        {
            ToINTERRUPTED();
        }
        
        return e;
        
    }

    public virtual void ToINTERRUPTED()
    {
        this.stateMachine.SetState(CharacterStateType.INTERRUPTED);

    }

    public virtual void ToSTUNNED()
    {
        this.stateMachine.SetState(CharacterStateType.STUNNED);
    
    }

    public virtual void ToGRABBED()
    {
        this.stateMachine.SetState(CharacterStateType.GRABBED);
    }

    public virtual void ToTAKE()
    {
        this.stateMachine.SetState(CharacterStateType.TAKE);
    }

    public virtual void ToATTACK()
    {
        this.stateMachine.SetState(CharacterStateType.ATTACK);
    }

    public virtual void ToGRAB()
    {
        this.stateMachine.SetState(CharacterStateType.GRAB);
    }

    public virtual void ToKO()
    {
        this.stateMachine.SetState(CharacterStateType.KO);
    }

    public virtual void ToEAT()
    {
        this.stateMachine.SetState(CharacterStateType.EAT);
    }

    public virtual void ToDialogue()
    {
        this.stateMachine.SetState(CharacterStateType.DIALOGUE);

    }
}
