/*
 * Runs a scene in which siCapo keeps telling one of two stories line by line, mixed with random
 * interjections, and trinity and bambino interrupt him by speaking and attacking him. A coroutine
 * started in Start drives the timing. Each step shows either an interjection or the next story
 * line. StopHim is called at the end of each story and, with odds that grow as the story advances,
 * partway through it. An interruption partway through does not reset the story position, so he
 * carries on from the same line.
 */
using UnityEngine;
using System.Collections;

public class PlayerSelectionDialogue : MonoBehaviour
{

    /// <summary>
    /// Position of the next line within the current story; advanced only when a story line is
    /// shown.
    /// </summary>
    private int myStoryIndex = 0;
    /// <summary>
    /// Which entry of myStories is being told; picked at random after each full story, so the same
    /// story can repeat.
    /// </summary>
    private int myStoriesIndex = 0;
    private int iRandomStop;
    private AttackDefinition attackDef;

    public Character trinity;
    public Character bambino;
    public GameObject siCapo;

    string[][] myStories = new string[][] {
        new string[] {"Mi esposa\nera al fiume","senor","a lavare","un gringo\nl'aggredi'","e la \nvoleva...."},
        new string[] {"La mi esposa\nstava al fiume\nsenor", 
            "a lavare...",
            "e ho corso\nin suo aiuto...",
            "quello mi guarda",
            "con gli occhi\nspalancati",
            "...e muore...", 
            "...nel cadere\navra' battuto\nla testa",
            "io gli ho dato\nsolo qualche\ncoltellata...."} };

    /// <summary>
    /// Keeps the coroutine loop running while true.
    /// </summary>
    bool isTellingHisStory = true;

    string[] intercalare = new string[]{
        "Senor!!!",
        "...sigh...",
        "Mi esposa\nsenor...",
        "...",
        "...mi esposa...",
        "No me guardi\ncosi' senor"
    };

    string[] colpito = new string[]{
        "No no no!!!",
        "Basta, por favor!",
        "Aia senor!!!",
        "La prego senor!",
        "Che male senor!",
        "Esto dicendo\nel vero senor!"
    };
    
    string[] trinityBasta = new string[]{
        "Basta!",
        "Sta buono",
        "Bevi un po'!",
        "Non ci interessa!"
    };
    
    string[] bambinoBasta = new string[]{
        "Mmhhmm...\ne piantala!",
        "E basta!",
        "E fatti\nun riposino!",
        "E piantala!"
    };

	// Use this for initialization
	void Start () {
	    StartCoroutine(TryTellYourStory());	
	}
    
    void StopHim() {

        iRandomStop = Random.Range(0, 3); // 0 è solo trinity, 1 trinity e bambino 2 solo bambino
        if (iRandomStop == 0)
        {
            Dialogueview.Instance.Speech(trinity.gameObject, trinityBasta[Random.Range(0, trinityBasta.Length)], 1);
            // Random.Range(0, 0) with integers returns 0, so the first attack in the character's
            // stats is used; the look direction points from the attacker to siCapo before the
            // Attack input is pushed into its state machine.
            attackDef = trinity.stats.GetAttack(Random.Range(0, 0));
            trinity.controller.currentAttack = new AttackInstance(attackDef);
            trinity.controller.lookDirection = siCapo.transform.position - trinity.transform.position;
            trinity.stateMachine.ProcessInputEvent(new InputEvent(InputEventType.Attack));
        }
        else if (iRandomStop == 1) {
            // In this case the bubble comes from siCapo, with a line from colpito, while both
            // characters attack him.
            Dialogueview.Instance.Speech(siCapo.gameObject, colpito[Random.Range(0, colpito.Length)], 0);

            attackDef = trinity.stats.GetAttack(Random.Range(0, 0));
            trinity.controller.currentAttack = new AttackInstance(attackDef);
            trinity.controller.lookDirection = siCapo.transform.position - trinity.transform.position;
            trinity.stateMachine.ProcessInputEvent(new InputEvent(InputEventType.Attack));

            attackDef = bambino.stats.GetAttack(Random.Range(0, 0));
            bambino.controller.currentAttack = new AttackInstance(attackDef);
            bambino.controller.lookDirection = siCapo.transform.position - bambino.transform.position;
            bambino.stateMachine.ProcessInputEvent(new InputEvent(InputEventType.Attack));
        }
        else{
            Dialogueview.Instance.Speech(bambino.gameObject, bambinoBasta[Random.Range(0, bambinoBasta.Length)], 2);
            attackDef = bambino.stats.GetAttack(Random.Range(0, 0));
            bambino.controller.currentAttack = new AttackInstance(attackDef);
            bambino.controller.lookDirection = siCapo.transform.position - bambino.transform.position;
            bambino.stateMachine.ProcessInputEvent(new InputEvent(InputEventType.Attack));
        
        }
    }

    IEnumerator TryTellYourStory() {
        // Three-second pause before the first line.
        yield return new WaitForSeconds(3);
        
        while (isTellingHisStory)
        {
            // Even chance of an interjection, which does not advance the story, or of the next
            // story line.
            int r = Random.Range(0,2);
            if (r == 0)
            {
                Dialogueview.Instance.Speech(siCapo, intercalare[Random.Range(0, intercalare.Length)], 0);
                
            }
            else
            {
                Dialogueview.Instance.Speech(siCapo, myStories[myStoriesIndex][myStoryIndex++], 0);
            }
            
            
            // End of story: rewind to the first line, pick a story at random, always interrupt,
            // then wait a longer 2 to 6 seconds.
            if(myStoryIndex == myStories[myStoriesIndex].Length){
                myStoryIndex = 0;
                myStoriesIndex = Random.Range(0,myStories.Length);                
                StopHim();
                yield return new WaitForSeconds(Random.Range(2f, 6f));
            }
            else{
                yield return new WaitForSeconds(Random.Range(0.5f, 2.5f));
                // Interrupts with a chance of myStoryIndex out of the story length. For the
                // five-line first story after two lines, values 0 and 1 of 0 to 4 pass, a 2 in 5
                // chance. Waits of 0.5 to 2.5 s come before and after this check.
                if (Random.Range(0, myStories[myStoriesIndex].Length) < myStoryIndex)
                {
                    StopHim();
                }
                yield return new WaitForSeconds(Random.Range(0.5f, 2.5f));
            }
        }
        
    }

    // Update is called once per frame
    void Update()
    {

    }
}
