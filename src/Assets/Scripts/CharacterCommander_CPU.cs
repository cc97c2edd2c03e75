/*
 * Drives a computer-controlled ally through an AI task tree. The root holds an enabled attack task
 * with a disabled target-changing child, a disabled objective-following task, and an item-eating
 * task. Each beat-'em-up update runs the tree once. It then switches between attacking and
 * following, depending on whether any EVIL character is still active.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterCommander_CPU : CharacterCommander
{
    AITask taskRoot;
    AITask searchAndAttack;
    AITask randomChangeTarget;
    AITask wait;
    AITask randomTargetPosition;

    AITask neutralTarget;

    AITask tryToHeal;

    public override void Initialize()
    {
        base.Initialize();

        taskRoot = AITask.Create<AITask>(this);

        searchAndAttack = AITask.Create<AITask_SearchAndAttack>(taskRoot);
        randomChangeTarget = AITask.Create<AITask_ChangeTarget>(searchAndAttack, false);

        neutralTarget = AITask.Create<AITask_TargetNextObjective>(taskRoot, true);

        tryToHeal = AITask.Create<AITask_EatItem>(taskRoot);
    }

    public override void Update_BeatEmUp()
    {
        base.Update_BeatEmUp();

        taskRoot.Update();

        List<Character> enemies = Game.instance.GetAllCharactersByFaction(Game.FACTIONS.EVIL);
        bool enemiesAlive = false;

        foreach (var item in enemies)
        {
            if (!item.IsInactive())
            {
                enemiesAlive = true;
                break;
            }
        }
        // These flags are set after the tree has already run, so the switch takes effect on the
        // next update.
        searchAndAttack.enabled = enemiesAlive;
        neutralTarget.enabled = !enemiesAlive;
    }

    public override string ToString()
    {
        return "CPU - press ENTER to JOIN";
    }
}
