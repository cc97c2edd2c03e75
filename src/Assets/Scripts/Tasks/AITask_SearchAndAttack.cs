/*
 * Makes a character find the nearest active, visible opponent with a free slot, walk to that slot
 * and attack from it on a random cooldown. Targets with inner slots are searched first. If none
 * exist, the search turns to outer slots, and externalSlots stays set until an outer slot is
 * reached; the task then releases everything and starts over. A slot is claimed only once the
 * character stands within 1 unit of it. Child tasks share the target, slot and randomAddPosition
 * fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class AITask_SearchAndAttack : AITask
{
    public Character currentTargetCharacter;
    public CharacterSlot currentTargetCharacterSlot;

    public NavMeshPath _path;
    public Vector3 randomAddPosition = Vector3.zero;

    float _coolDownCounter;
    float _coolDownMax;

    bool externalSlots;

    float _changedLookDirectionDelay;

    public override void Update()
    {
        base.Update();

        // Movement is cleared on every update and only MoveToSlot sets it again, so any early
        // return leaves the character standing still.
        controller.moveDirection = Vector3.zero;

        if (myCharacter.IsInactive())
        {
            if (currentTargetCharacterSlot != null)
                currentTargetCharacterSlot.Empty();

            currentTargetCharacterSlot = null;
            currentTargetCharacter = null;
            return;
        }

        //Test if Current is still Alive
        if (currentTargetCharacter != null && currentTargetCharacter.IsInactive())
        {
            currentTargetCharacterSlot = null;
            currentTargetCharacter = null;
        }

        //If not, search for one
        if (currentTargetCharacter == null)
            currentTargetCharacter = FindTargetCharacter(externalSlots: false);
        
        // This is set even when the outer search also finds nothing, so the next slot search will
        // accept outer slots.
        if (currentTargetCharacter == null)
        {
            currentTargetCharacter = FindTargetCharacter(externalSlots: true);
            externalSlots = true;
        }
        
        if (currentTargetCharacter == null)
        {
            // With no target, stop only if the walk animation is still playing.
            if (myCharacter.view.animator.IsPlaying("Walk"))
                myCharacter.stateMachine.ProcessInputEvent(new InputEvent(InputEventType.IsStopping));

            return;
        }

        //You found an enemy, but do you have a slot on him? if not...
        if (currentTargetCharacterSlot == null)
        {
            //Find one slot
            CharacterSlot slot = FindTheNearestFreeSlot(currentTargetCharacter, myCharacter.transform.position, externalSlots);

            // The slot is chosen again on each update until the character arrives and SetCharacter
            // succeeds; if another character took it meanwhile, the search simply runs again.
            if (slot != null)
            {
                if (MoveToSlot(slot))
                {
                    if (slot.SetCharacter(myCharacter))
                    {
                        currentTargetCharacterSlot = slot;
                    }
                }
            }
            else
            {
                // No free slot on this target: stop and drop it, so the next update looks for
                // another.
                myCharacter.stateMachine.ProcessInputEvent(new InputEvent(InputEventType.IsStopping));
                currentTargetCharacter = null;
                return;
            }
        }
        else
        {
            if (MoveToSlot(currentTargetCharacterSlot))
            {
                if (!currentTargetCharacterSlot.external)
                {
                    _coolDownCounter += Time.deltaTime;
                    // Target changing is allowed only while an attack is in progress; the child
                    // already ran this update, so the new flag applies from the next one.
                    ToggleSubTask<AITask_ChangeTarget>(controller.currentAttack != null);


                    if (_coolDownCounter > _coolDownMax)
                    {
                        if (controller.currentAttack == null)
                        {
                            // Random.Range(0, 0) yields 0, so this requests the first enabled
                            // attack.
                            AttackDefinition atk = myCharacter.stats.GetAttack(Random.Range(0,0));

                            controller.currentAttack = new AttackInstance(atk);
                            controller.lookDirection = (currentTargetCharacterSlot.character.transform.position - myCharacter.transform.position);

                            myCharacter.stateMachine.ProcessInputEvent(new InputEvent(InputEventType.Attack));

                            _coolDownCounter = 0;
                            _coolDownMax = Random.Range(atk.cooldownMin, atk.cooldownMax);
                        }
                    }
                }
                else
                {
                    // Reaching an outer slot ends the approach: the task stops, releases the slot
                    // and resets externalSlots, so the next update tries inner slots again.
                    controller.moveDirection = Vector3.zero;
                    myCharacter.stateMachine.ProcessInputEvent(new InputEvent(InputEventType.IsStopping));
                    currentTargetCharacter = null;
                    currentTargetCharacterSlot.Empty();
                    currentTargetCharacterSlot = null;
                    externalSlots = false;
                }
            }
            else
            {
                // While walking back, the counter is pushed past the limit so an attack can start
                // as soon as the character is in place.
                _coolDownCounter = _coolDownMax + 1f;
            }
        }
    }

    /// <summary>
    /// Returns true once the character is within 1 unit of the slot, measured without the random
    /// offset. Otherwise it steers along a NavMesh path to the slot plus randomAddPosition and
    /// returns false.
    /// </summary>
    bool MoveToSlot(CharacterSlot targetSlot)
    {
        Vector3 targetSlotPos = targetSlot.transform.position + randomAddPosition;

        var distance = (targetSlot.transform.position - myCharacter.transform.position);

        //Move Towards, unless too close
        if (distance.magnitude > 1f)
        {
            // Straight-line fallback, replaced below by the direction to the path's second corner
            // when there is one; corners[0] is the start point.
            controller.moveDirection = distance.normalized;

            if (_path == null)
                _path = new NavMeshPath();
            NavMesh.CalculatePath(myCharacter.transform.position, targetSlotPos, NavMesh.AllAreas, _path);

            float oDirecao;
            oDirecao = controller.lookDirection.x;
            // Any change in the look direction's x value starts a 0.7-second hold, during which
            // the facing is not updated.
            if (_changedLookDirectionDelay <= 0)
            {
                controller.lookDirection = (targetSlot.character.transform.position - myCharacter.transform.position);

                if (oDirecao !=  controller.lookDirection.x)
                    _changedLookDirectionDelay = 0.7f;
            }

            _changedLookDirectionDelay -= Time.deltaTime;


            if (_path.corners.Length > 1)
            {
                controller.moveDirection = (_path.corners[1] - myCharacter.transform.position).normalized;
            }

            myCharacter.stateMachine.ProcessInputEvent(new InputEvent(InputEventType.IsMoving));
        }
        else //Stop and attack
        {
            if (controller.moveDirection != Vector3.zero)
            {
                controller.moveDirection = Vector3.zero;
                myCharacter.stateMachine.ProcessInputEvent(new InputEvent(InputEventType.IsStopping));
            }
            return true;
        }

        return false;
    }

    public Character FindTargetCharacter(bool externalSlots = false)
    {
        Character targetCharacter = null;

        // EVIL characters target GOOD first, then NEUTRAL; all others target EVIL first, then
        // NEUTRAL. Returns null when no candidate qualifies.
        if (myCharacter.stats.faction == Game.FACTIONS.EVIL)
        {
            targetCharacter = FindTheNearestCharacter(Game.instance.GetAllCharactersByFaction(Game.FACTIONS.GOOD), externalSlots);
            if (targetCharacter != null)
                return targetCharacter;
            targetCharacter = FindTheNearestCharacter(Game.instance.GetAllCharactersByFaction(Game.FACTIONS.NEUTRAL), externalSlots);
            if (targetCharacter != null)
                return targetCharacter;
        }
        else
        {
            targetCharacter = FindTheNearestCharacter(Game.instance.GetAllCharactersByFaction(Game.FACTIONS.EVIL), externalSlots);
            if (targetCharacter != null)
                return targetCharacter;
            targetCharacter = FindTheNearestCharacter(Game.instance.GetAllCharactersByFaction(Game.FACTIONS.NEUTRAL), externalSlots);
            if (targetCharacter != null)
                return targetCharacter;
        }
        return targetCharacter;
    }

    public Character FindTheNearestCharacter(List<Character> characterList, bool externalSlots = false)
    {
        //Find Nearest Character
        float nearestCharacter = float.MaxValue;
        Character targetCharacter = null;

        foreach (var item in characterList)
        {
            // Skips characters whose slots of the requested kind are all full, characters that are
            // inactive, and characters whose view is not visible.
            if (item.HasAllSlotsFull(externalSlots))
                continue;

            if (item.IsInactive())
                continue;

            if (!item.view.IsVisible)
                continue;

            // Squared distance keeps the same ordering without a square root; on ties the earlier
            // list entry wins.
            float distance = Vector3.SqrMagnitude(item.transform.position - myCharacter.transform.position);
            if (distance < nearestCharacter)
            {
                targetCharacter = item;
                nearestCharacter = distance;
            }
        }
        return targetCharacter;
    }

    public CharacterSlot FindTheNearestFreeSlot(Character target, Vector3 position, bool externalSlots = false)
    {
        //Find Nearest Slot
        float nearestSlot = float.MaxValue;
        CharacterSlot targetSlot = null;

        int distanceFactor = 1;

        int counter = 0;
        foreach (var slot in target.slots)
        {
            counter++;
            // The counter rises before the free checks, so every slot after the first two in the
            // list has its distance weighted by 200. For example, a third slot at squared distance
            // 1 scores 200 and loses to the first slot at 9.
            if (counter > 2)
                distanceFactor = 200;

            if (slot.isFull)
                continue;

            if (!externalSlots && slot.external)
                continue;


            float distance = Vector3.SqrMagnitude(slot.transform.position - position) * distanceFactor;

            if (distance < nearestSlot)
            {
                targetSlot = slot;
                nearestSlot = distance;
            }
        }

        return targetSlot;
    }

    public override string ToString()
    {
        return base.ToString()  + " " + currentTargetCharacter + ">" + currentTargetCharacterSlot;
    }

}
