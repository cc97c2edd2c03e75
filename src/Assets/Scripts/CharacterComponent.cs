using UnityEngine;

public class CharacterComponent : MonoBehaviour
{
    Character _character;

    // The Character this part belongs to: on the same GameObject or on a parent (slots sit on children)
    public Character character
    {
        get
        {
            for (Transform t = transform; _character == null && t != null; t = t.parent)
                _character = t.GetComponent<Character>();

            return _character;
        }
    }
}
