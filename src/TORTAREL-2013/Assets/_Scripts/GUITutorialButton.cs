/*
 * Shows a key label on an animated tutorial button and, each frame, moves the label to an upper or
 * lower position depending on whether the current sprite's name contains "up".
 */
using UnityEngine;

public class GUITutorialButton : MonoBehaviour
{

    public SpriteAnimator spriteAnimator;

    public TextMesh keyText;
    public string keyString;

    Vector3 _keyTextPositionUp = new Vector3(0.019f, 0.110f, -0.07f);
    Vector3 _keyTextPositionDown = new Vector3(0.019f, -0.076f, -0.07f);


    void Start()
    {
        // Setando o spriteAnimator
        if (spriteAnimator == null)
        {
            spriteAnimator = gameObject.GetComponent<SpriteAnimator>();
        }

        // Adds an animator when none is assigned or found on this object.
        if (spriteAnimator == null)
        {
            spriteAnimator = gameObject.AddComponent<SpriteAnimator>();
        }

        // Setando a string do texto da tecla
        if (keyText != null)
        {
            keyText.text = keyString;
        }
    }

    void Update()
    {
        if (keyText != null)
        { 
            keyText.transform.localPosition = spriteAnimator.spriteRenderer.sprite.name.Contains("up") ? _keyTextPositionUp : _keyTextPositionDown;
        }
    }

}
