/*
 * Holds the tutorial groups for moving, combat and healing, one for each input device: two
 * keyboards and two gamepads.
 */
using UnityEngine;

public class GUITutorial : MonoBehaviour {

    public GUITutorialGroup Move_Keyb1;
    public GUITutorialGroup Move_Keyb2;
    public GUITutorialGroup Move_GamePad1;
    public GUITutorialGroup Move_GamePad2;

    public GUITutorialGroup Combat_Keyb1;
    public GUITutorialGroup Combat_Keyb2;
    public GUITutorialGroup Combat_GamePad1;
    public GUITutorialGroup Combat_GamePad2;

    public GUITutorialGroup Heal_Keyb1;
    public GUITutorialGroup Heal_Keyb2;
    public GUITutorialGroup Heal_GamePad1;
    public GUITutorialGroup Heal_GamePad2;


}
