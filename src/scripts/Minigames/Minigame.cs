/*
 * Base class for minigames entered through a trigger collider. Each good-faction character that
 * walks in is switched to its MINIGAME state and moved 3 units along z. Once both PLAYER1 and
 * PLAYER2 are ready, the minigame runs and the camera zooms out. Players whose controller is not a
 * CharacterCommander_Player count as ready from Start. Subclasses override Init, MinigameUpdate
 * and the per-player input handlers that ProcessInputEvent routes to by tag, and call EndMinigame
 * to hand every player back to beat-'em-up control.
 */
using UnityEngine;
using System.Collections.Generic;

public class Minigame : MonoBehaviour {

    private MinigameState state;
    protected List<Character> playerList;

    private bool playerOneReady;
    private bool playerTwoReady;

    Character triggerEnterCharacter;
    
    void Start () {

        playerList = Game.instance.GetAllCharactersByFaction(Game.FACTIONS.GOOD);
        state = MinigameState.WAIT_FOR_PLAYERS;

        for(int i = 0; i < playerList.Count; i++) {

            if(!(playerList[i].controller is CharacterCommander_Player)) {
                if (playerList[i].tag == "PLAYER1") {
                    playerOneReady = true;
                }
                else if (playerList[i].tag == "PLAYER2")
                {
                    playerTwoReady = true;
                }
            }
        }

        // Subclass setup hook, called after the ready flags are set.
        Init();
	}

    public virtual void Init() {

    }

    public void JoinMinigame(Character player) {
        player.stateMachine.MinigameState.minigame = this;
        player.stateMachine.SetState(CharacterStateType.MINIGAME);
        player.controller.state = CharacterCommander.COMMANDERSTATE.inBuiliding;
        // EndMinigame moves joined players back by the same 3 units.
        player.transform.position = new Vector3(player.transform.position.x, player.transform.position.y, player.transform.position.z + 3);
        
        if (player.tag == "PLAYER1") {
            playerOneReady = true;
        }
        else if (player.tag == "PLAYER2")
        {
            playerTwoReady = true;
        }

        if (playerOneReady && playerTwoReady) {
            RunMinigame();
        }
    }

    protected void RunMinigame() {
        state = MinigameState.RUNNING;
        PixelPerfectCamera.zoomOut = true;
    }

    public void EndMinigame() {
        state = MinigameState.END;
        PixelPerfectCamera.zoomOut = false;
        // Disabling the collider stops further OnTriggerEnter joins.
        this.GetComponent<Collider>().enabled = false;

        for (int i = 0; i < playerList.Count; i++) {
            playerList[i].controller.state = CharacterCommander.COMMANDERSTATE.beatEmUp;
            playerList[i].stateMachine.SetState(CharacterStateType.IDLE);
            // Every player is reset to beat-'em-up control and IDLE, but only those that joined
            // this minigame are moved back along z.
            if (playerList[i].stateMachine.MinigameState.minigame == this) {
                playerList[i].transform.position = new Vector3(playerList[i].transform.position.x, playerList[i].transform.position.y, playerList[i].transform.position.z - 3);
            }
        }

        // Disabling the component stops Update, so MinigameUpdate no longer runs.
        this.enabled = false;


        GameObject.Find("endMinigameSaloon").GetComponent<SceneTrigger>().enable = true;
    }

    protected virtual void MinigameUpdate() {
        
    }

    /// <summary>
    /// Routing is by tag alone and does not check state.
    /// </summary>
    public void ProcessInputEvent(Character sender, InputEvent e) {
        if(sender.tag == "PLAYER1") {
            BudInputEvent(e);
        }
        else if(sender.tag == "PLAYER2") {
            TerenceInputEvent(e);
        }
    }

    public virtual void BudInputEvent(InputEvent e) {

    }

    public virtual void TerenceInputEvent(InputEvent e) {

    }

    void Update () {
	    if(state == MinigameState.RUNNING) {
            MinigameUpdate();
        }
	}

    void OnTriggerEnter(Collider collider) {
        triggerEnterCharacter = collider.gameObject.GetComponent<Character>();
        // The implicit bool check skips colliders without a Character, and only good-faction
        // characters join; entering again calls JoinMinigame again.
        if(triggerEnterCharacter && triggerEnterCharacter.stats.faction == Game.FACTIONS.GOOD) {
            JoinMinigame(triggerEnterCharacter);
        }
    }

}
