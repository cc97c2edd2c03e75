/*
 * Gives an enemy an AI task tree whose root holds one attack task. That task carries a
 * target-changing child and a wait child, both created disabled, and an enabled target-offset
 * child. Each beat-'em-up update runs the whole tree once, after the base update.
 */
using UnityEngine;

public class CharacterCommander_EnemyAI : CharacterCommander
{
    AITask taskRoot;
    AITask searchAndAttack;
    AITask randomChangeTarget;
    AITask wait;
    AITask randomTargetPosition;

    public override void Initialize()
    {
        base.Initialize();

        taskRoot = AITask.Create<AITask>(this);

        searchAndAttack = AITask.Create<AITask_SearchAndAttack>(taskRoot);
        randomChangeTarget = AITask.Create<AITask_ChangeTarget>(searchAndAttack, false);

        wait = AITask.Create<AITask_Wait>(searchAndAttack, false);

        randomTargetPosition = AITask.Create<AITask_TargetPositionRandomizer>(searchAndAttack);
    }

    public override void Update_BeatEmUp()
    {
        base.Update_BeatEmUp();

        taskRoot.Update();
    }

    public override string ToString()
    {
        return moveDirection + "\n" + taskRoot.ToString();
    }
}
