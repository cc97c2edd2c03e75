/*
 * Keeps a CPU ally near another GOOD character. It locks onto the first GOOD character other than
 * itself and keeps that choice while the field is set. If the target's commander is in the
 * inBuiliding state, it walks straight toward the character. Otherwise it picks the first empty
 * outer slot on the target and walks to that. Both moves use a NavMesh path and face along the
 * straight line, and on arrival they switch the animation to Idle.
 */
using UnityEngine;

public class AITask_TargetNextObjective : AITask
{
    public Character currentTargetCharacter;
    public CharacterSlot currentTargetCharacterSlot;

    public NavMeshPath _path;
    public Vector3 randomAddPosition = Vector3.zero;

    public override void Update()
    {
        base.Update();

        // Only a task created under a parent acts; a root-level instance does nothing.
        if (parentTask == null)
            return;

        if (currentTargetCharacter == null)
        {
            var goodGuys = Game.instance.GetAllCharactersByFaction(Game.FACTIONS.GOOD);
            foreach (var item in goodGuys)
            {
                // Skips its own character; the first remaining GOOD character is kept until the
                // field is cleared.
                if (item == controller.character)
                    continue;
                
                currentTargetCharacter = item;
                break;
            }
        }

        if (currentTargetCharacter != null)
        {
            if (currentTargetCharacter.controller.state == CharacterCommander.COMMANDERSTATE.inBuiliding)
            {
                // Returns before the slot step, so a remembered slot is left untouched while the
                // target is in that state.
                MoveToCharacter(currentTargetCharacter);
                return;
            }
            else
            {
                if (currentTargetCharacterSlot == null)
                {
                    foreach (var slot in currentTargetCharacter.slots)
                    {
                        // The slot is only remembered here, not reserved with SetCharacter, so it
                        // still reads as empty to other characters.
                        if (slot.external && slot.isEmpty)
                        {
                            currentTargetCharacterSlot = slot;
                            break;
                        }
                    }
                }
            }
        }

        if (currentTargetCharacterSlot != null)
            MoveToSlot(currentTargetCharacterSlot);
    }
    
    bool MoveToSlot(CharacterSlot targetSlot)
    {
        // The offset shifts only the path goal; arrival is judged against the slot's own position,
        // within 1 unit.
        Vector3 targetSlotPos = targetSlot.transform.position + randomAddPosition;

        var distance = (targetSlot.transform.position - myCharacter.transform.position);
        
        //Move Towards, unless too close
        if (distance.magnitude > 1f)
        {
            // Facing follows the straight line to the slot even when movement follows a path
            // corner.
            controller.moveDirection = controller.lookDirection = distance.normalized;
            
            if (_path == null)
                _path = new NavMeshPath();
            NavMesh.CalculatePath(myCharacter.transform.position, targetSlotPos, NavMesh.AllAreas, _path);
            
            if (_path.corners.Length > 1)
            {
                controller.moveDirection = (_path.corners[1] - myCharacter.transform.position).normalized; 
                // Debug rays mark the path start in green and the next corner in red, each lasting
                // 10 seconds.
                Debug.DrawRay(_path.corners[0], Vector3.up * 10, Color.green, 10f);
                Debug.DrawRay(_path.corners[1], Vector3.up * 10, Color.red, 10f);
            }
            
            myCharacter.stateMachine.ProcessInputEvent(new InputEvent(InputEventType.IsMoving));
        }
        else //Stop
        {
            if (controller.moveDirection != Vector3.zero)
            {
                controller.moveDirection = Vector3.zero;
                myCharacter.stateMachine.ProcessInputEvent(new InputEvent(InputEventType.IsStopping));
            }

            // Forces Idle on arrival in case the walk animation is still running.
            if (controller.character.view.animator.IsPlaying("Walk"))
            {
                controller.character.view.animator.Play("Idle", true);
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Same steps as MoveToSlot, aimed at the target character's position; returns true within 1
    /// unit.
    /// </summary>
    bool MoveToCharacter(Character targetCharacter)
    {
        Vector3 targetCharacterPos = targetCharacter.transform.position + randomAddPosition;

        var distance = (targetCharacter.transform.position - myCharacter.transform.position);

        //Move Towards, unless too close
        if (distance.magnitude > 1f)
        {
            controller.moveDirection = controller.lookDirection = distance.normalized;

            if (_path == null)
                _path = new NavMeshPath();
            NavMesh.CalculatePath(myCharacter.transform.position, targetCharacterPos, NavMesh.AllAreas, _path);

            if (_path.corners.Length > 1)
            {
                controller.moveDirection = (_path.corners[1] - myCharacter.transform.position).normalized;
                Debug.DrawRay(_path.corners[0], Vector3.up * 10, Color.green, 10f);
                Debug.DrawRay(_path.corners[1], Vector3.up * 10, Color.red, 10f);
            }

            myCharacter.stateMachine.ProcessInputEvent(new InputEvent(InputEventType.IsMoving));
        }
        else //Stop
        {
            if (controller.moveDirection != Vector3.zero)
            {
                controller.moveDirection = Vector3.zero;
                myCharacter.stateMachine.ProcessInputEvent(new InputEvent(InputEventType.IsStopping));
            }

            if (controller.character.view.animator.IsPlaying("Walk"))
            {
                controller.character.view.animator.Play("Idle", true);
            }

            return true;
        }

        return false;
    }
    
}
