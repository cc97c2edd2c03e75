/*
 * Moves the character away from the crowd. It sums the vectors pointing from every character
 * toward itself, normalizes the sum and heads for the point 10 units along it. It steers by the
 * NavMesh path and logs on each update.
 */
using UnityEngine;

public class AITask_Wait : AITask
{
    NavMeshPath _path;

    public override void Update()
    {
        base.Update();

        controller.moveDirection = Vector3.zero;

        var characters = Game.instance.GetAllCharacters();

        Vector3 addvector = Vector3.zero;
        foreach (var item in characters)
        {
            // The character's own entry adds a zero vector, so it does not affect the sum.
            addvector -= (item.transform.position - myCharacter.transform.position);
        }
        addvector.Normalize();

        // The goal is rebuilt 10 units ahead on each update, so the 0.4-unit stop branch is
        // reached only when the summed vector is zero and Normalize leaves it zero.
        MoveToFreeArea(myCharacter.transform.position + (addvector * 10f));

        Debug.Log("-----------------------------WAIT");
    }

    bool MoveToFreeArea(Vector3 pos)
    {
        var distance = pos - myCharacter.transform.position;

        //Move Towards, unless too close
        if (distance.magnitude > 0.4f)
        {
            controller.moveDirection = distance.normalized;

            if (_path == null)
                _path = new NavMeshPath();
            NavMesh.CalculatePath(myCharacter.transform.position, pos, NavMesh.AllAreas, _path);

            controller.lookDirection = (pos - myCharacter.transform.position);

            if (_path.corners.Length > 1)
            {
                controller.moveDirection = (_path.corners[1] - myCharacter.transform.position).normalized;
            }

            myCharacter.stateMachine.ProcessInputEvent(new InputEvent(InputEventType.IsMoving));
        }
        else //Stop
        {
            controller.moveDirection = Vector3.zero;

            return true;
        }

        return false;
    }
}
