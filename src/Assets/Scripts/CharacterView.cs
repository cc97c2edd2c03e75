/*
 * Holds a character's visible side: its sprite, animator, collider, nav agent and audio source. It
 * also holds the hands that carry items; each hand is found by id, and its track tells where a
 * held item is drawn.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class CharacterHand
{
    public string id;
    public Item item;

    // Where the hand's track puts a held item: pixels from the sprite's origin, sorting and angle
    public Vector2 trackPosition;
    public int trackSort;
    public float trackAngle;
}

public class CharacterView : CharacterComponent
{
    public SpriteRenderer sprite;
    public SpriteAnimator animator;
    public Collider characterCollider;
    public NavMeshAgent agent;
    public AudioSource audio;

    public List<CharacterHand> hands = new List<CharacterHand>();

    public bool IsVisible
    {
        get
        {
            // activeInHierarchy is also false when the character's own GameObject or any parent is
            // inactive.
            return sprite.gameObject.activeInHierarchy;
        }
    }

    public void PlayAnimation(string name, bool loop)
    {
        animator.Play(name, loop);
    }

    #region Hands

    CharacterHand GetHand(string id)
    {
        // Returns the first hand with that id, or null when there is none, so every id-taking
        // method below needs an existing id or throws NullReferenceException.
        return hands.Find(hand => hand.id == id);
    }

    public string GetFreeHandID()
    {
        // Returns the empty string, not null, when every hand already holds an item.
        CharacterHand hand = hands.Find(h => h.item == null);
        if (hand == null)
            return string.Empty;

        return hand.id;
    }

    public void AddToItemToHand(Item item)
    {
        GetHand(item.freeHandID).item = item;
    }

    public void RemoveItemFromHand(Item item)
    {
        // Clears every hand holding the item, not only the first.
        foreach (var hand in hands)
        {
            if (hand.item == item)
                hand.item = null;
        }
    }

    public Item GetFirstItemInHand()
    {
        // Hands are searched in list order; in the scenes this puts the right hand before the
        // left.
        CharacterHand hand = hands.Find(h => h.item != null);
        if (hand == null)
            return null;

        return hand.item;
    }

    public Vector2 GetTrackPosition(string id)
    {
        return GetHand(id).trackPosition;
    }

    public int GetTrackSort(string id)
    {
        return GetHand(id).trackSort;
    }

    public float GetTrackAngle(string id)
    {
        return GetHand(id).trackAngle;
    }

    #endregion
}
