/*
 * Child of the attack task. When enabled, it drops the parent's target and frees its claimed slot
 * on about half of its updates, since Random.Range(0, 10) returns 0 to 9 and values below 5 pass.
 * The parent then searches again on its next update.
 */
using UnityEngine;

public class AITask_ChangeTarget : AITask
{
    AITask_SearchAndAttack parent_SearchAndAttack;

    public override void Update()
    {
        base.Update();

        if (parentTask == null)
            return;

        if (parent_SearchAndAttack == null && parentTask is AITask_SearchAndAttack)
            parent_SearchAndAttack = (AITask_SearchAndAttack)parentTask;


        if (parent_SearchAndAttack != null)
        {
            if (Random.Range(0, 10) < 5)
            {
                parent_SearchAndAttack.currentTargetCharacter = null;

                if (parent_SearchAndAttack.currentTargetCharacterSlot != null)
                    parent_SearchAndAttack.currentTargetCharacterSlot.Empty();

                parent_SearchAndAttack.currentTargetCharacterSlot = null;
            }
        }
    }
}
