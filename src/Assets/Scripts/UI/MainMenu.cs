/*
 * Drives the title menu as a carousel of three entries, main, credits and quit, tracked in state.
 * Pushing right slides the buttons to the next entry and cycles the state from MAIN to CREDITS to
 * QUIT and back. Confirm starts a transition: time speeds up to 15, the sheriff building appears
 * beside the camera and the pixel effect drops to full resolution. Once time eases back near
 * normal speed, the chosen scene loads or the application quits. The three update methods differ
 * only in the next state and that final action, and all of them measure frame time with the
 * real-time clock.
 */
using System;
using UnityEngine;

public class MainMenu : MonoBehaviour 
{

    /// <summary>
    /// Rate for easing the buttons toward targetButtons, per second of real time.
    /// </summary>
    private float buttonsSpeed = 5;

    public MENUSTATES state;
    public Transform buttons;
    /// <summary>
    /// Real time of the previous update; frame time comes from this clock because Time.timeScale is
    /// changed here and would distort Time.deltaTime.
    /// </summary>
    float lastRT;
    Vector3 targetButtons;
    /// <summary>
    /// Decays toward 0 each frame; a right push is accepted only when it is at or below 0.2.
    /// </summary>
    float cooldown;

    public GameObject     sheriffBuilding;
    public PixelPostProcess pixels;
    public SpriteRenderer   hand;
    /// <summary>
    /// Set once confirm is pressed; from then on the update only runs the transition.
    /// </summary>
    bool _goToPlayerSelection;

    public enum MENUSTATES
    {
        MAIN,
        CREDITS,
        QUIT
    }

    void Start()
    {
        lastRT = Time.realtimeSinceStartup;
    }

	void Update()
    {
        switch (state)
        {
            case MENUSTATES.MAIN:
                UpdateMenu();
                break;
            case MENUSTATES.CREDITS:
                UpdateCredits();
                break;
            case MENUSTATES.QUIT:
                UpdateQuit();
                break;
            default:
                break;
        }

    }



    /// <summary>
    /// MAIN
    /// </summary>
    public void UpdateMenu()
    {
        float dt = Time.realtimeSinceStartup - lastRT;
        lastRT = Time.realtimeSinceStartup;

        if (!_goToPlayerSelection)
        {
            if (MenuInputManager.instance.ConfirmButtonDown())
            {
                buttons.gameObject.SetActive(false);
                targetButtons += Vector3.left * 10;

                // Jumps to 15 times speed; the easing at the end of the method brings it back
                // toward 1.
                UnityEngine.Time.timeScale = 15;

                Vector3 p = sheriffBuilding.transform.position;
                // Places the building 30 units to the right of the camera before showing it.
                p.x = Camera.main.transform.position.x + 30;
                sheriffBuilding.transform.position = p;
                sheriffBuilding.SetActive(true);

                _goToPlayerSelection = true;
                pixels.pixelWidth = pixels.pixelHeight = 1;

                hand.enabled = false;	

                AudioManager.PlaySfxOnGameObject("schiaffo0" + UnityEngine.Random.Range(0, 4) + "_t", Camera.main.gameObject);
            }

            Vector3 dir = MenuInputManager.instance.moveDirection;
            // The nested if applies only when the cooldown has decayed to 0.2 or less. Setting it
            // to 10 blocks the next push for about 22 frames at 60 fps, since each frame keeps
            // five sixths of it: 10 × (5/6)^22 ≈ 0.18.
            if (cooldown <= 0.2f)
            if (dir.x > 0.5f)
            {
                Time.timeScale = 5;
                // Slides the buttons 20 units left per entry, so the targets go 0, −20, −40.
                // Reaching −60 snaps the row to x = 20 and retargets 0, so it eases back in from
                // the right to the first entry.
                targetButtons += Vector3.left * 20;
                if (targetButtons.x <= -60)
                {
                    buttons.transform.localPosition = new Vector3(20, 0, 0);
                    targetButtons = Vector3.zero;
                }

                cooldown = 10f;

                AudioManager.PlaySfxOnGameObject("whoosh" + UnityEngine.Random.Range(0, 2), Camera.main.gameObject);
                state =  MENUSTATES.CREDITS;
            }
        }
        else
        {
            // As time scale eases down from 15, the pixel effect is told to lerp to its maximum
            // below 1.8. Below 1.2, normal speed is restored and the player selection scene loads.
            // At 60 fps each frame closes one thirtieth of the gap to 1, so from 15 this takes
            // roughly 125 frames, about two real seconds.
            if (Time.timeScale <= 1.8f)
            {
                pixels.lerpToMax = true;
            }
            if (Time.timeScale <= 1.2f)
            {
                Time.timeScale = 1;

                Application.LoadLevel("PlayerSelectionScreen");
            }
        }


        // Runs every frame in both branches, easing time scale back toward 1 from 15 or 5.
        Time.timeScale = Mathf.Lerp(Time.timeScale, 1, dt * 2);
        cooldown = Mathf.Lerp(cooldown, 0, dt * 10);

        buttons.localPosition = Vector3.Lerp(buttons.localPosition, targetButtons, dt * buttonsSpeed);

    }


    /// <summary>
    /// CREDITS
    /// </summary>
    public void UpdateCredits()
    {
        // Same flow as UpdateMenu; here confirm ends by loading the Credits scene, and a right
        // push moves on to QUIT.
        float dt = Time.realtimeSinceStartup - lastRT;
        lastRT = Time.realtimeSinceStartup;

        if (!_goToPlayerSelection)
        {
            if (MenuInputManager.instance.ConfirmButtonDown())
            {
                buttons.gameObject.SetActive(false);
                targetButtons += Vector3.left * 10;

                UnityEngine.Time.timeScale = 15;

                Vector3 p = sheriffBuilding.transform.position;
                p.x = Camera.main.transform.position.x + 30;
                sheriffBuilding.transform.position = p;
                sheriffBuilding.SetActive(true);

                _goToPlayerSelection = true;
                pixels.pixelWidth = pixels.pixelHeight = 1;

                hand.enabled = false;

                AudioManager.PlaySfxOnGameObject("schiaffo0" + UnityEngine.Random.Range(0, 4) + "_t", Camera.main.gameObject);
            }

            Vector3 dir = MenuInputManager.instance.moveDirection;
            if (cooldown <= 0.2f)
            if (dir.x > 0.5f)
            {
                Time.timeScale = 5;
                targetButtons += Vector3.left * 20;
                if (targetButtons.x <= -60)
                {
                    buttons.transform.localPosition = new Vector3(20, 0, 0);
                    targetButtons = Vector3.zero;
                }

                cooldown = 10f;

                AudioManager.PlaySfxOnGameObject("whoosh" + UnityEngine.Random.Range(0, 2), Camera.main.gameObject);
                state = MENUSTATES.QUIT;

            }
        }
        else
        {
            if (Time.timeScale <= 1.8f)
            {
                pixels.lerpToMax = true;
            }
            if (Time.timeScale <= 1.2f)
            {
                Time.timeScale = 1;

                Application.LoadLevel("Credits");
            }
        }


        Time.timeScale = Mathf.Lerp(Time.timeScale, 1, dt * 2);
        cooldown = Mathf.Lerp(cooldown, 0, dt * 10);

        buttons.localPosition = Vector3.Lerp(buttons.localPosition, targetButtons, dt * buttonsSpeed);
    }

    /// <summary>
    /// QUIT
    /// </summary>
    public void UpdateQuit()
    {
        // Same flow as UpdateMenu; here confirm ends by quitting the application, and a right push
        // wraps back to MAIN.
        float dt = Time.realtimeSinceStartup - lastRT;
        lastRT = Time.realtimeSinceStartup;

        if (!_goToPlayerSelection)
        {
            if (MenuInputManager.instance.ConfirmButtonDown())
            {
                buttons.gameObject.SetActive(false);
                targetButtons += Vector3.left * 10;

                UnityEngine.Time.timeScale = 15;

                Vector3 p = sheriffBuilding.transform.position;
                p.x = Camera.main.transform.position.x + 30;
                sheriffBuilding.transform.position = p;
                sheriffBuilding.SetActive(true);

                _goToPlayerSelection = true;
                pixels.pixelWidth = pixels.pixelHeight = 1;

                hand.enabled = false;

                AudioManager.PlaySfxOnGameObject("schiaffo0" + UnityEngine.Random.Range(0, 4) + "_t", Camera.main.gameObject);
            }

            Vector3 dir = MenuInputManager.instance.moveDirection;
            if (cooldown <= 0.2f)
            if (dir.x > 0.5f)
            {
                Time.timeScale = 5;
                targetButtons += Vector3.left * 20;
                if (targetButtons.x <= -60)
                {
                    buttons.transform.localPosition = new Vector3(20, 0, 0);
                    targetButtons = Vector3.zero;
                }

                cooldown = 10f;

                AudioManager.PlaySfxOnGameObject("whoosh" + UnityEngine.Random.Range(0, 2), Camera.main.gameObject);
                state = MENUSTATES.MAIN;

            }
        }
        else
        {
            if (Time.timeScale <= 1.8f)
            {
                pixels.lerpToMax = true;
            }
            if (Time.timeScale <= 1.2f)
            {
                Time.timeScale = 1;

                Application.Quit();
            }
        }

        Time.timeScale = Mathf.Lerp(Time.timeScale, 1, dt * 2);
        cooldown = Mathf.Lerp(cooldown, 0, dt * 10);

        buttons.localPosition = Vector3.Lerp(buttons.localPosition, targetButtons, dt * buttonsSpeed);
    }

}
