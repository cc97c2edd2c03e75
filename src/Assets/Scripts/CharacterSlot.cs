/*
 * A position around a character that at most one other character can hold. SetCharacter returns
 * false while any character is held, even the same one, and Empty releases the slot.
 */
using UnityEngine;
using System;

[Serializable]
public class CharacterSlot : CharacterComponent
{
    public Character currentCharacter;
    public bool external;

    #region Properties

    public bool isEmpty
    {
        get
        {
            return currentCharacter == null;
        }
    }

    public bool isFull
    {
        get
        {
            return !isEmpty;
        }
    }

    #endregion

    public bool SetCharacter(Character characterToAdd)
    {
        if (isFull)
            return false;

        currentCharacter = characterToAdd;

        return true;
    }

    public void Empty()
    {
        currentCharacter = null;
    }
}
