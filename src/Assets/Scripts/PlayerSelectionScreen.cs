/*
 * Lets the players pick their input devices before the first level. A strong horizontal push moves
 * the selection between the two PlayerSelectionButtons, and a strong vertical push changes the
 * selected player's input type. The choices are written straight into Game. Confirm loads the
 * first level and back returns to the main menu.
 */
using UnityEngine;

public class PlayerSelectionScreen : MonoBehaviour
{
    public PlayerSelectionButton player1Button;
    public PlayerSelectionButton player2Button;

    float _cooldown;

    public Transform hand;

    void Awake()
    {
        // Copies the input types stored in Game into the buttons in Awake, before their Start
        // builds their text and icon.
        Game.instance.UpdateCharacterLists();
        player1Button.type = Game.instance.player1InputType;
        player2Button.type = Game.instance.player2InputType;
    }

    void Start()
    {
        Time.timeScale = 1;
    }

    void Update()
    {
        _cooldown -= Time.deltaTime;
        Vector3 dir = MenuInputManager.instance.moveDirection;
        // While the stick stays pushed, the action repeats every 0.4 s; returning to neutral
        // zeroes the cooldown so the next push acts at once, and only a neutral stick lets confirm
        // and back be read.
        if (dir.x < -0.85f || dir.x > 0.85f)
        {
            if (_cooldown <= 0)
            {
                SwitchPlayer();
                _cooldown = 0.4f;
            }
            return;
        }

        if (dir.z < -0.85f || dir.z > 0.85f)
        {
            if (_cooldown <= 0)
            {
                ChangeInput((int)Mathf.Sign(dir.z));
                _cooldown = 0.4f;
            }
            return;
        }
        else
            _cooldown = 0;

		if(MenuInputManager.instance.ConfirmButtonDown())
        {
            Application.LoadLevel("firstLevel_FINAL");
        }
        if (MenuInputManager.instance.BackButtonDown())
        {
            Application.LoadLevel("MainMenuScreen");
        }
    }

    void SwitchPlayer()
    {
        Debug.Log("SWITCH");
        if (player1Button.selected)
        {
            player1Button.Deselect();
            player2Button.Select();
            // Flips the hand horizontally for player two and restores it for player one.
            hand.transform.localScale = new Vector3(-1, 1, 1);
        }
        else
        {
            player2Button.Deselect();
            player1Button.Select();
            hand.transform.localScale = Vector3.one;
        }
    }

    public void ChangeInput(int sign)
    {
        if (player1Button.selected)
        {
            // Each button is told to skip the other player's current type.
            player1Button.ChangeInput(sign, player2Button.type);
        }
        if (player2Button.selected)
        {
            player2Button.ChangeInput(sign, player1Button.type);

        }

        Game.instance.player1InputType = player1Button.type;
        Game.instance.player2InputType = player2Button.type;
    }
}
