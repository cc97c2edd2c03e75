/*
 * Base for whatever steers a character. Start calls Initialize once, then each frame Update picks
 * one virtual hook: the dialogue hook while the shared Dialogueview plays, otherwise the building
 * or beat 'em up hook according to state.
 */
using UnityEngine;

public class CharacterCommander : CharacterComponent
{
    public enum COMMANDERSTATE
    {
        beatEmUp,
        inBuiliding
    }

    public COMMANDERSTATE state = COMMANDERSTATE.beatEmUp;

    public Vector3 moveDirection = Vector3.zero;
    public Vector3 lookDirection = Vector3.zero;

    public AttackInstance currentAttack;
    public Item currentWeaponItem;
    public Item currentEatingItem;

    void Start()
    {
        Initialize();
    }

    void Update()
    {
        if (Dialogueview.Instance.status == Dialogueview.DialogueStatus.PLAYING)
            Update_Dialogue();
        else if (state == COMMANDERSTATE.inBuiliding)
            Update_InBuilding();
        else
            Update_BeatEmUp();
    }

    public virtual void Initialize()
    {
    }

    public virtual void Update_BeatEmUp()
    {
    }

    public virtual void Update_Dialogue()
    {
        // Sent on every frame of the dialogue, until its status leaves PLAYING.
        character.stateMachine.ProcessInputEvent(new InputEvent(InputEventType.StartDialogue));
    }

    public virtual void Update_InBuilding()
    {
    }

    public virtual void Destroy()
    {
        // DestroyImmediate removes the component at once, before ChangeController adds its
        // successor.
        DestroyImmediate(this);
    }

    public virtual void ShowTutorial_BeatEmUp()
    {
    }

    public virtual void ShowTutorial_Heal()
    {
    }
}
