using System.Collections.Generic;

public class DialogueSentence
{
    public string ID;
  
    public string text;
    public float timeout;
    public float timer;

    public string character;
    public Dialogue dialogue;

    public List<string> activateTriggers;                       // Lista com os triggers ativados na cena
    public List<string> deactivateTriggers;                    // Lista com os triggers desativados na cena
    public bool endDialogue;                                   // Vai terminar o dialogo?
    public bool startDialogue;                                 // Vai iniciar o dialogo?

    public string nextSentence;                                // Proxima frase
	public string prevSentence;                                // Frase anterior

    public List<DialogueAnswer> answers;                       // Lista das escolhas

    public string cameraType;                                  // Isso indica se tem alguma chamada de camera

    public DialogueSentence()
    {
        ID = "";
        text = "";
        character = "";
        // Seconds; Dialogueview advances once its timer exceeds this. LoadDialogue always
        // overwrites it from the XML.
        timeout = 5;
        dialogue = null;

        activateTriggers = new List<string>();
        deactivateTriggers = new List<string>();
        endDialogue = false;
        startDialogue = false;
        nextSentence = "";
		// Empty means no previous sentence; JumpToPrev stops on it.
		prevSentence = "";
        answers = new List<DialogueAnswer>();
    }
}
