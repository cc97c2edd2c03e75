/*
 * Shows and edits one player's input device on the selection screen. The two arrow sprites show
 * whether the button is selected, a text pair and an icon show the current Game.INPUTTYPE, and
 * ChangeInput steps that type up or down. The arrow in the direction of the last step shows
 * arrowSelected briefly, after which Update restores it to arrowOn.
 */
using UnityEngine;

public class PlayerSelectionButton : MonoBehaviour
{
    public bool selected;

    public TextMesh text;
    public TextMesh textShadow;

    public SpriteRenderer arrowUp;
    public SpriteRenderer arrowDown;
    public SpriteRenderer icon;

    public Sprite arrowOff;
    public Sprite arrowOn;
    public Sprite arrowSelected;

    public Sprite keyb1;
    public Sprite keyb2;
    public Sprite gamepad1;
    public Sprite gamepad2;
    public Sprite cpu;

    /// <summary>
    /// Seconds left before the highlighted arrow returns to arrowOn.
    /// </summary>
    float _showArrowSelected;

    public Game.INPUTTYPE type;

    void Start()
    {
        if (selected)
            Select();
        else
            Deselect();

        SetText();
    }

    void Update()
    {
        if (_showArrowSelected <= 0)
        {
            if (arrowDown.sprite == arrowSelected)
                arrowDown.sprite = arrowOn;
            if (arrowUp.sprite == arrowSelected)
                arrowUp.sprite = arrowOn;
        }
        else
        {
            _showArrowSelected -= Time.deltaTime;
        }
    }

    public void Select()
    {
        arrowUp.sprite = arrowOn;
        arrowDown.sprite = arrowOn;
        selected = true;
    }

    public void Deselect()
    {
        arrowUp.sprite = arrowOff;
        arrowDown.sprite = arrowOff;
        selected = false;
    }

    public void ChangeInput(int sign, Game.INPUTTYPE avoidThis)
    {
        if (sign < 0)
            arrowDown.sprite = arrowSelected;
        else
            arrowUp.sprite = arrowSelected;

        _showArrowSelected = 0.02f;

        // Steps through the enum by its numeric order, skipping the other player's type; the wrap
        // checks treat KEYBOARD1 as the lowest value and CPU as the highest. Example: stepping up
        // from CPU with avoidThis KEYBOARD1 goes past CPU, wraps to KEYBOARD1, and the second
        // check then moves one step further.
        type += sign;
        if (type == avoidThis)
            type += sign;

        if (type > Game.INPUTTYPE.CPU)
            type = Game.INPUTTYPE.KEYBOARD1;
        if (type < Game.INPUTTYPE.KEYBOARD1)
            type = Game.INPUTTYPE.CPU;

        if (type == avoidThis)
            type += sign;

        SetText();
    }

    void SetText()
    {
        // The text and its shadow both show the enum name.
        text.text = textShadow.text = type.ToString();

        switch (type)
        {
            case Game.INPUTTYPE.CPU:
                icon.sprite = cpu;
                break;
            case Game.INPUTTYPE.GAMEPAD1:
                icon.sprite = gamepad1;
                break;
            case Game.INPUTTYPE.GAMEPAD2:
                icon.sprite = gamepad2;
                break;
            case Game.INPUTTYPE.KEYBOARD1:
                icon.sprite = keyb1;
                break;
            case Game.INPUTTYPE.KEYBOARD2:
                icon.sprite = keyb2;
                break;
        }
    }
}
