/*
 * Finds both players' stat panels by object name when they are not assigned, and each frame hides
 * them while a dialogue is playing and shows them otherwise; it also holds the pause menu
 * reference that the game's pause code uses.
 */
using UnityEngine;

public class GUICamera : MonoBehaviour {
    public GameObject pauseMenu;
    public GUIGame_PlayerStats guiPlayer1;
    public GUIGame_PlayerStats guiPlayer2;

	// Use this for initialization
	void Awake () {
        if (guiPlayer1 == null)
            guiPlayer1 = GameObject.Find("GUIPlayer1").GetComponent<GUIGame_PlayerStats>();
        
        if (guiPlayer2 == null)
            guiPlayer2 = GameObject.Find("GUIPlayer2").GetComponent<GUIGame_PlayerStats>();
	}
	
	// Update is called once per frame
	void Update () {
        bool doDialogue = Dialogueview.Instance.status == Dialogueview.DialogueStatus.PLAYING;
        guiPlayer1.gameObject.SetActive(!doDialogue);
        guiPlayer2.gameObject.SetActive(!doDialogue);
	}
}
