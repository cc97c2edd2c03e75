/*
 * Gives the parent attack task a wandering path offset. On about 2% of updates it picks integer x
 * and z from -5 to 4. Otherwise it eases the offset toward zero by 0.4 × deltaTime, about 0.7% per
 * frame at 60 fps.
 */
using UnityEngine;

public class AITask_TargetPositionRandomizer : AITask
{
    AITask_SearchAndAttack parent_SearchAndAttack;

    public override void Update()
    {
        base.Update();

        if (parentTask == null)
            return;

        if (parent_SearchAndAttack == null && parentTask is AITask_SearchAndAttack)
            parent_SearchAndAttack = (AITask_SearchAndAttack)parentTask;

        if (Random.Range(0, 100) < 2)
        {
            parent_SearchAndAttack.randomAddPosition = new Vector3(Random.Range(-5, 5), 0, Random.Range(-5, 5));
        }
        else
        {
            parent_SearchAndAttack.randomAddPosition = Vector3.Lerp(parent_SearchAndAttack.randomAddPosition, Vector3.zero, (0.4f * Time.deltaTime));
        }
    }
}
