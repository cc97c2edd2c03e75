/*
 * Minigame state: the character's sprite, collider and agent are switched off while it lasts and
 * restored on exit. Input from a player-controlled character is forwarded to the assigned
 * minigame; for any other controller nothing is forwarded. Transition hooks other than ToEAT and
 * ToDialogue are empty and hits return unchanged, so leaving needs a direct SetState.
 */
using UnityEngine;

public class StateMINIGAME : AbstractStateMachineState
{
    public Minigame minigame;
    /// <summary>
    /// Set on entry when the controller is not a CharacterCommander_Player; nothing in this class
    /// sets it back to false.
    /// </summary>
    public bool imCPU = false;

    public StateMINIGAME(StateMachine sm)
        : base(sm)
    {
        this.stateMachine = sm;
    }

    public override void EnterState()
    {
        this.StateType = CharacterStateType.MINIGAME;
        if (!(character.controller is CharacterCommander_Player))
        {
            this.imCPU = true;
        }

        // Para no ver skin mientras se hace el minijego e igual no ser atacado ni recibir daño
        character.view.sprite.gameObject.SetActive(false);
        character.view.characterCollider.enabled = false;
        character.view.agent.enabled = false;

    }

    public override void StateUpdate()
    {

    }
    public override void ExitState()
    {
        character.view.sprite.gameObject.SetActive(true);
        character.view.characterCollider.enabled = true;
        character.view.agent.enabled = true;
        character.controller.currentAttack = null;
    }

    public override void ProcessInputEvent(InputEvent e)
    {
        if (!imCPU)
        {
            // minigame must be assigned before a player's input arrives, or this call throws a
            // NullReferenceException.
            this.minigame.ProcessInputEvent(character, e);
        }
        // Cleared after every input so that no attack stays pending during the minigame.
        character.controller.currentAttack = null;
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
