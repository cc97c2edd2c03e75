/*
 * Gathers a fighter's parts from its own GameObject, caching each one on first use, collects the
 * slots beneath it, and answers whether it is out of the fight or fully surrounded.
 */
using UnityEngine;
using System.Collections.Generic;

public class Character : MonoBehaviour
{
    CharacterCommander _controller;
    CharacterStats _stats;
    CharacterView _view;
    CharacterHitbox _hitbox;
    StateMachine _stateMachine;

    public List<CharacterSlot> slots;

    // The character's parts, found on its GameObject
    public CharacterCommander controller { get { return Part(ref _controller); } }
    public CharacterStats stats { get { return Part(ref _stats); } }
    public CharacterView view { get { return Part(ref _view); } }
    public CharacterHitbox hitbox { get { return Part(ref _hitbox); } }
    public StateMachine stateMachine { get { return Part(ref _stateMachine); } }

    /// <summary>
    /// While the cache is null each call runs GetComponent again, so a part added after a first
    /// miss is still found later.
    /// </summary>
    T Part<T>(ref T part) where T : Component
    {
        if (part == null)
            part = GetComponent<T>();
        return part;
    }

    void Awake()
    {
        slots = new List<CharacterSlot>(GetComponentsInChildren<CharacterSlot>());
    }

    public bool IsInactive()
    {
        // Either the KO state or health at zero or below is enough.
        return stateMachine.CurrentState.StateType == CharacterStateType.KO || stats.health <= 0;
    }

    public bool HasAllSlotsFull(bool externalSlots)
    {
        foreach (var slot in slots)
        {
            // With externalSlots false the external slots are skipped; a character with no slots
            // at all counts as full.
            if (slot.external && !externalSlots)
                continue;
            if (slot.isEmpty)
                return false;
        }
        return true;
    }

    public void ChangeController<T>() where T : CharacterCommander
    {
        if (controller != null)
            controller.Destroy();

        _controller = gameObject.AddComponent<T>();
    }

    public void ChangeInputManager<T>() where T : PlayerInputManager
    {
        ((CharacterCommander_Player)controller).ChangeInput<T>();
        controller.ShowTutorial_BeatEmUp();
    }
}
