/*
 * Each update checks the first item in the character's hand: an eatable one is eaten, any other is
 * dropped, and an empty hand does nothing.
 */
using UnityEngine;

public class AITask_EatItem : AITask
{
    public override void Update()
    {
        base.Update();

        Item item = controller.character.view.GetFirstItemInHand();
        if (item == null)
            return;

        if (!item.eatable)
        {
            item.Drop();
            return;
        }
        item.Eat();
    }
}
