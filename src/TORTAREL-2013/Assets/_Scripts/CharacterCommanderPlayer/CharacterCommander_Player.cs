/*
 * Turns one input manager's buttons into events for the character's state machine. Each combat
 * frame first ensures a manager exists, creating a first-keyboard one when none is set, then
 * checks the buttons; attack and parry first try the item in hand (eat or drop) and end the frame
 * early when that succeeds. In dialogue the attack buttons only advance the sentence, and the
 * input manager is destroyed along with this commander.
 */
using UnityEngine;

public class CharacterCommander_Player : CharacterCommander
{
    public PlayerInputManager inputManager;
	/// <summary>
	/// Set at the end of each frame, so the moving event and the look direction lag the stick by
	/// one frame.
	/// </summary>
	private bool wasMoving = false;

    public override void Update_BeatEmUp()
    {
        base.Update_BeatEmUp();

        // Runs before the wasMoving check so that moveDirection holds this frame's value when it
        // is copied into lookDirection.
        InitInput();

		if(wasMoving)
		{
			lookDirection = moveDirection;
			character.stateMachine.ProcessInputEvent(new InputEvent( InputEventType.IsMoving, null));
		}

        if (inputManager.IsRunButtonDown()) {
        }

        if (inputManager.IsRunButtonUp()) {
        }

        if (inputManager.IsSprintButtonDown()) {
        }

        if (inputManager.IsDodgeButtonDown()) {
        }


        // ataque
        if (inputManager.IsAttack0ButtonDown()) {

            // Eating uses up the press; the early return also skips the remaining buttons and the
            // wasMoving update.
            if (EatItem()) return;

            Attack(0);
        }

        if (inputManager.IsAttack1ButtonDown()) 
        {
            if (EatItem()) return;

            Attack(1);
        }

        if (inputManager.IsParryButtonDown()) 
        {
            // With an item in hand, parry drops it instead of parrying.
            if (DropItem()) return;

            character.stateMachine.ProcessInputEvent(new InputEvent( InputEventType.IsParryOn, null));
        }

        if (inputManager.IsParryButtonUp()) {
            character.stateMachine.ProcessInputEvent(new InputEvent( InputEventType.IsParryOff, null));
        }

        if (inputManager.IsTakeButtonDown()) {
        }

		wasMoving = inputManager.IsMoving();

        if (character.IsInactive()) {
            ShowTutorial_Heal();
        }
    }

    public override void Update_Dialogue()
    {
        base.Update_Dialogue();

        if (inputManager.IsAttack0ButtonDown() || inputManager.IsAttack1ButtonDown())
        {
            // The 0.4 second guard keeps a press from skipping a sentence that was just shown,
            // since the view resets this timer for each sentence.
            if (Dialogueview.Instance.GetCurrentSentenceTimer() >= 0.4f)
            {
                Dialogueview.Instance.JumpToNextSentence();
            }
        }
    }

    public override void Update_InBuilding()
    {
        base.Update_InBuilding();
        Update_BeatEmUp();
        ShowTutorial_Heal();
    }

    /// <summary>
    /// On the frame the manager is created, moveDirection is not copied; copying starts on the next
    /// call.
    /// </summary>
    public void InitInput()
    {
        if(inputManager == null)
        {
            ChangeInput<PlayerInputManager_Keyboard1>();
        }
        else
        {
            moveDirection = inputManager.moveDirection;
        }
    }

    public void ChangeInput<T>() where T : PlayerInputManager
    {
        if (inputManager != null)
        {
            inputManager.Destroy();
            
        }

        inputManager =  PlayerInputManager.Create<T>();
        inputManager.gameObject.transform.parent = transform;
    }

    public override void Destroy()
    {
        base.Destroy();

        if (inputManager != null)
        {
            inputManager.Destroy();
        }
    }

    /// <summary>
    /// Only an eatable item returns true; a weapon is remembered and lets the attack go on, any
    /// other item is broken, and an empty hand clears both item slots.
    /// </summary>
    bool EatItem()
    {
        Item item = character.view.GetFirstItemInHand();
        if (item != null) {
            if (item.eatable) {
                currentEatingItem = item;
                character.stateMachine.ProcessInputEvent(new InputEvent( InputEventType.IsEating, null));
                return true;
            } else {
                if (item.weapon) {
                    currentWeaponItem = item;
                } else {
                    item.Break();
                    currentWeaponItem = null;
                    currentEatingItem = null;
                }
            }
        } else {
            currentWeaponItem = null;
            currentEatingItem = null;
        }

        return false;
    }

    void Attack(int actionIndex)
    {

        // An attack in progress blocks a new one, so repeated presses do not restart it.
        if(currentAttack != null) return;

        currentAttack = new AttackInstance(character.stats.GetAttack(actionIndex));

        if(currentAttack != null)
        {
            character.stateMachine.ProcessInputEvent(new InputEvent( InputEventType.Attack, null));
        }
    }

    bool DropItem() {
        Item item = character.view.GetFirstItemInHand();
        if (item != null) {
            item.Drop();
            currentWeaponItem = null;
            currentEatingItem = null;
            return true;
        }
        return false;
    }

    public override void ShowTutorial_BeatEmUp()
    {
        base.ShowTutorial_BeatEmUp();
        if(inputManager != null)
        {
            GUITutorialGroup tut = inputManager.ShowTutorial_Move(this.transform);
            // The combat tutorial starts when the move tutorial ends; the manager is checked again
            // because the handler runs later.
            tut.OnEnd += ()=> 
            {
                if(inputManager != null)
                {
                    inputManager.ShowTutorial_Combat(this.transform);
                }
            }
            ; 
        }
    }

    public override void ShowTutorial_Heal()
    {
        base.ShowTutorial_Heal();
        if(inputManager != null)
        {
            if(inputManager != null)
            {
                inputManager.ShowTutorial_Heal(this.transform);
            }
        }
    }

    public override string ToString()
    {
        return "PLAYER " + inputManager.ToString();
    }
}
