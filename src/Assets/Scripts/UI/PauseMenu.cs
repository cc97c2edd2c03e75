/*
 * Handles the pause overlay with two choices, back to the main menu or resume. The choice is held
 * in menuOrResume and shown by enabling only the matching sprite. A strong vertical push toggles
 * it, repeating every 0.4 s while held. Confirm resumes the game, loading the main menu first when
 * that choice is active.
 */
using System;
using UnityEngine;

public class PauseMenu : MonoBehaviour 
{

    public SpriteRenderer menuSprite;
    public SpriteRenderer resumeSprite;

    public bool menuOrResume;

    float _cooldown;

	
    void Start()
    {
        SyncSprites();
    }

	void Update()
    {
        _cooldown -= Time.deltaTime;
        Vector3 dir = MenuInputManager.instance.moveDirection;
        if (dir.z < -0.85f || dir.z > 0.85f)
        {
            if (_cooldown <= 0)
            {
                SwitchButtons();
                _cooldown = 0.4f;
            }
            return;
        }
        else
            _cooldown = 0;

        if(MenuInputManager.instance.ConfirmButtonDown())
        {
            AudioManager.PlaySfx("schiaffo0" + UnityEngine.Random.Range(0, 3) + "_t");
            if (menuOrResume)
            {
                Application.LoadLevel("MainMenuScreen");
                Game.instance.Resume();
            }
            else
            {
                Game.instance.Resume();
            }
        }
    }

    private void SwitchButtons()
    {
        menuOrResume = !menuOrResume;
        SyncSprites();
        AudioManager.PlaySfx("whoosh" + UnityEngine.Random.Range(0, 2));
    }

    void SyncSprites()
    {
        if (menuOrResume)
        {
            menuSprite.enabled = true;
            resumeSprite.enabled = false;
        }
        else
        {
            menuSprite.enabled = false;
            resumeSprite.enabled = true;
        }

    }

}
