/*
 * Shows one character's name, health bar and controller description, reading health from the
 * character's stats each frame and animating the bar from the previous percentage to the new one.
 * Whether the character started under CPU control is recorded once, on the first update, and such
 * a character can then be toggled between CPU and a second-keyboard player with the Return key.
 */
using UnityEngine;

public class GUIGame_PlayerStats : MonoBehaviour {

    public Character character;
    public int maxHealth = 100;

    public HealthBarUI healthBar;
	
	protected float health;

    public TextMesh name;
    public TextMesh currentInput;

    public bool cpu;
    private bool alreadySelectedController;

    // Use this for initialization
    void Start()
    {
        if (healthBar != null)
        {
            healthBar.visibleContents.SetActive(true);
            healthBar.AnimateHealthChange(1, 1);
        }
        name.text = character.name;
    }

	public float HealthAsPercentage{
		get{
			// Float division, e.g. 75 of 100 gives 0.75.
			return health/maxHealth;
		}
	}

    public float Health
    {
        get
        {
            return health;
        }
    }

    public int MaxHealth
    {
        get
        {
            return maxHealth;
        }
    }


    void Update()
    {
        if (!alreadySelectedController)
        {
            cpu = character.controller is CharacterCommander_CPU;
            alreadySelectedController = true;
        }
        float previousHP = HealthAsPercentage;
        health = character.stats.health;
        currentInput.text = character.controller.ToString();

        if (healthBar != null)
        {
            healthBar.AnimateHealthChange(previousHP, HealthAsPercentage);
        }

        if (cpu && Input.GetKeyUp(KeyCode.Return))
        {
            if (character.controller is CharacterCommander_CPU)
            {
                AttackInstance attack = character.controller.currentAttack;
                character.ChangeController<CharacterCommander_Player>();
                character.ChangeInputManager<PlayerInputManager_Keyboard2>();
                // The attack in progress carries over, so switching controllers mid-attack keeps
                // it.
                character.controller.currentAttack = attack;
            }
            else
            {
                character.ChangeController<CharacterCommander_CPU>();
            }
        }
    }
}
