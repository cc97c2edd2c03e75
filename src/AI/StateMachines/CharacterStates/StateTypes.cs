/*
 * Input event kinds that states react to, and the phases of a minigame.
 */
using UnityEngine;

public enum InputEventType
{
    IsMoving,
    IsStopping,
    IsRunOn,
    IsRunOff,
    IsSprintOn,
    Attack,
    IsParryOn,
    IsParryOff,
    IsEating,
    StartDialogue

}

public enum MinigameState
{
    WAIT_FOR_PLAYERS,
    RUNNING,
    END
}
