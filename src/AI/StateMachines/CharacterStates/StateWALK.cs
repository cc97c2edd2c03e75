/*
 * Walk state: each frame it turns the sprite toward lookDirection and moves the transform along
 * moveDirection. Input events send it to IDLE, ATTACK, PARRY, EAT or DIALOGUE.
 */
using UnityEngine;

public class StateWALK : AbstractStateMachineState
{
    private Vector3 updateTranslation; 
    public StateWALK(StateMachine sm)
        : base(sm)
    {
        this.stateMachine = sm;
    }

    public override void EnterState()
    {
        this.StateType = CharacterStateType.WALK;
        character.view.PlayAnimation("Walk", true);
    }

    public override void StateUpdate()
    {
        //Forzar el que mire a la direccion horizontal hacia la que camina

        if (character.view.sprite.transform.localScale.x != character.controller.lookDirection.x)
        {
            // Also writes fixed y and z scales, replacing any other values; a zero lookDirection.x
            // faces positive x because Mathf.Sign(0) is 1.
            character.view.sprite.transform.localScale = new Vector3(Mathf.Sign(character.controller.lookDirection.x), 1.1547f , 1);
        }
        // Example: direction (1,0,0), speed 2 and a 0.02-second frame give a 0.16-unit step.
        // Translate moves in the character's local space by default.
        updateTranslation = character.controller.moveDirection * Time.deltaTime * this.character.stats.speed * 4;
      
        this.character.transform.Translate(updateTranslation);
        
    }
    public override void ExitState()
    {

    }

    public override void ProcessInputEvent(InputEvent e)
    {
        if(e.type == InputEventType.IsMoving)
        {
            
            // Stays in WALK until a move event brings a zero direction or a stop event arrives.
            if(this.character.controller.moveDirection == Vector3.zero)
            {
                this.ToIDLE();
            }
        }
        else if (e.type == InputEventType.Attack)
        {
            
            this.ToATTACK();
        }
        else if (e.type == InputEventType.IsParryOn)
        {
            this.ToPARRY();
        }
        else if (e.type == InputEventType.IsStopping)
        {

            this.ToIDLE();

        }
        else if (e.type == InputEventType.IsEating)
        {
            this.ToEAT();
        }
        else if (e.type == InputEventType.StartDialogue)
        {
            this.ToDialogue();
        }
        

    }
}
