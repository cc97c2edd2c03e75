/*
 * Shows a Dialogue as speech bubbles under the GUI camera, and also shows one-off speech lines.
 * StartDialogue loads by name, shows the first sentence and sets PLAYING; Update then advances
 * when a sentence's timeout passes and keeps the active bubble above its speaker. Showing a
 * sentence toggles scene triggers, resets the timer and either fills a bubble or, for an end
 * sentence, stops the dialogue. Every status change is reported through OnDialogueStatusChanged.
 */
using UnityEngine;

public class Dialogueview : MonoBehaviour {

    public enum DialogueStatus
    {
        DIALOGUE_EMPTY,
        CAN_START,
        IN_PAUSE,
        PLAYING,
        END
    }

    // SINGLETON
    static Dialogueview _instance;
    /// <summary>
    /// Finds the object named GUIdialogue and instantiates the GUI/GUIdialogue prefab when none
    /// exists; Awake also sets the cache, so the last instance to wake is the one used.
    /// </summary>
    public static Dialogueview Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = GameObject.Find("GUIdialogue");
                if (go == null)
                {
                    go = (GameObject)GameObject.Instantiate((GameObject)Resources.Load("GUI/GUIdialogue"));
                }
                _instance = go.GetComponent<Dialogueview>();
            }

            return _instance;
        }
    }

    // OBJETOS DA CENA
    Dialogue            _dialogue;
    public Camera       cam;
    public GameObject   dialogueGUI;
    /// <summary>
    /// Sentences pick index 0 to 2, so three bubbles are needed, each with a TextMesh and a
    /// textured first child.
    /// </summary>
    public GameObject[] bubbles; 

    // ESTADOS
    public delegate void StatusChangedEvent(DialogueStatus statusEvent);
    public StatusChangedEvent OnDialogueStatusChanged;
    DialogueStatus _status;

    /// <summary>
    /// The setter raises OnDialogueStatusChanged on every assignment, even when the value is
    /// unchanged.
    /// </summary>
    public DialogueStatus status
    {
        get
        {
            return _status;
        }

        set
        {
            _status = value;

            if (OnDialogueStatusChanged != null)
            {
                OnDialogueStatusChanged(_status);
            }
        }
    }

    // EDITOR
    public bool start;
    public bool pause;
    public bool play;
    public bool stop;
    public bool jumpToNext;
    public bool jumpToPrev;
    public string currentSentence = "";
    public float h_offset = 25.8f;
    public float h_mul = 1f;
    public float v_offest = -2;
    public float v_mul = .7f;

    // PRIVATE
    private float _timer;
    private float _currentTimeout;
    /// <summary>
    /// Chosen at random for each sentence; Update repositions this bubble.
    /// </summary>
    private int idBubble;
    private GameObject currentChar;
    /// <summary>
    /// Found by name on first use and then cached.
    /// </summary>
    private Camera gameCamera;

	void Awake()
	{
		_instance = this;
	}

	// Use this for initialization
	void Start () {
        _dialogue = new Dialogue();
        status = DialogueStatus.DIALOGUE_EMPTY;

        if (dialogueGUI)
        {
            dialogueGUI.SetActive(false);
        }

        // Muda pro outro parente
        cam = GameObject.Find("GUICamera").GetComponent<Camera>(); 
       
        // Once this object sits at the GUI camera's origin, the bubbles move with that camera.
        transform.parent = cam.transform;  
        transform.localPosition = Vector3.zero;
	}

    private void EditorController()
    {
    }

	// Update is called once per frame
	void Update () {
        if (dialogueGUI)
        {
            EditorController();

            if (status == DialogueStatus.PLAYING)
            {
                // Controla a timeout da sentença
                _timer += Time.deltaTime;

                // Strictly greater: with a 5 second timeout the sentence advances on the first
                // frame after 5 seconds have accumulated.
                if (_timer > _currentTimeout)
                {
                    _dialogue.JumpToNext();
                    showCurrentSentence();
                }

                if (currentChar)
                {
                    if (gameCamera == null)
                        gameCamera = GameObject.Find("GameCamera").GetComponent<Camera>();

                    // Maps a point 5.67 units above the speaker through the game camera's viewport
                    // into the GUI camera's world space.
                    Vector3 pos = gameCamera.WorldToViewportPoint(currentChar.transform.position + (Vector3.up * 5.67f));
                    bubbles[idBubble].transform.position = cam.ViewportToWorldPoint(pos);
                }
            }
        }
	}

    public void StartDialogue(string dialogueToPlay)
    {
       	// A failed load leaves status unchanged, so playback starts only if it was already
       	// CAN_START, which StopDialogue sets after END.
       	if (_dialogue.LoadDialogue(dialogueToPlay))
        {
            status = DialogueStatus.CAN_START;
        }

        if (status == DialogueStatus.CAN_START)
        {
            if (dialogueGUI)
            {
                dialogueGUI.SetActive(true);
            }

            _dialogue.StartDialogue();
            // The first bubble is shown before listeners hear PLAYING.
            showCurrentSentence();
            status = DialogueStatus.PLAYING;
        }
    }
        
    public void PauseDialogue()
    {
        if (status == DialogueStatus.PLAYING)
        {
            status = DialogueStatus.IN_PAUSE;
        }
    }

    public void PlayDialogue()
    {
        if (status == DialogueStatus.IN_PAUSE)
        {
            status = DialogueStatus.PLAYING;
        }
    }

    /// <summary>
    /// Two steps: from PLAYING to END, which hides all bubbles, then from END back to CAN_START;
    /// other states are left alone.
    /// </summary>
    public void StopDialogue()
    {
        if (status == DialogueStatus.PLAYING)
        {
            status = DialogueStatus.END;
            showTextInBubble(0,"");
        }
        else if (status == DialogueStatus.END)
        {
            status = DialogueStatus.CAN_START;
        }
    }

    /// <summary>
    /// Advances at once; showCurrentSentence restarts the timer.
    /// </summary>
    public void JumpToNextSentence()
    {
        _dialogue.JumpToNext();
        showCurrentSentence();
    }

    public void JumpToPrevSentence()
    {
        _dialogue.JumpToPrev();
        showCurrentSentence();
    }

   

    public DialogueSentence GetCurrentSentence()
    {
        return _dialogue.GetCurrentSentence();
    }
    public float GetCurrentSentenceTimer()
    {
        return _timer;
    }

    private void showCurrentSentence()
    {
        DialogueSentence s = _dialogue.GetCurrentSentence();

        currentSentence = s.ID;
       
        // Integer Random.Range excludes the upper bound, giving 0, 1 or 2.
        idBubble = Random.Range(0,3);
        // If no object has the character's name, Update leaves the bubble where it is.
        currentChar = GameObject.Find(s.character);

        _timer = 0;
        _currentTimeout = s.timeout;

        GameObject go = null;
        // Missing objects are skipped, and deactivation runs after activation, so a name in both
        // lists ends disabled.
        for (int i = 0; i < s.activateTriggers.Count; i++)
        {
            go = GameObject.Find(s.activateTriggers[i]);
            if (go)
            {
                Debug.Log("activate trigger " + s.activateTriggers[i]);
                go.GetComponent<SceneTrigger>().enable = true;
            }
        }

        for (int i = 0; i < s.deactivateTriggers.Count; i++)
        {
            go = GameObject.Find(s.deactivateTriggers[i]);
            if (go)
            {
                Debug.Log("deactivate trigger " + s.deactivateTriggers[i]);
                go.GetComponent<SceneTrigger>().enable = false;
            }
        }

        // An end sentence's text is never shown.
        if (s.endDialogue)
        {
            StopDialogue();
        }
        else
        {
            showTextInBubble(idBubble,s.text);
        }
    }

    /// <summary>
    /// Hides every bubble, then shows one with the text; empty text just hides them all.
    /// </summary>
    private void showTextInBubble(int idbubble, string text)
    {
        for (int i = 0; i < bubbles.Length; i++)
            bubbles[i].SetActive(false);

        if (text != "")
        {
			try{
	            bubbles[idbubble].SetActive(true);
	            bubbles[idbubble].GetComponentInChildren<TextMesh>().text = text;
	            // Clamped to 1..3: a four-line text on bubble 1 loads Textures/bubble2_3.
	            int lineCount = Mathf.Clamp(LineCount(text), 1, 3);
	            bubbles[idbubble].transform.GetChild(0).GetComponentInChildren<MeshRenderer>().material.mainTexture = Resources.Load("Textures/bubble" + (idbubble + 1) + "_" + lineCount) as Texture;
			}catch(System.Exception e){
				Debug.LogError(e +" " + idBubble +"  "+bubbles.Length);
			}
        }
    }
	
    /// <summary>
    /// Ignored while a dialogue plays; cancelling the pending EndSpeech gives each new line a fresh
    /// five seconds.
    /// </summary>
    public void Speech(GameObject speaker, string text, int idbubble = 0)
    {
        if (status == DialogueStatus.PLAYING) return;

        CancelInvoke("EndSpeech");
        status = DialogueStatus.DIALOGUE_EMPTY;
        dialogueGUI.SetActive(true);

        if (gameCamera == null)
            gameCamera = GameObject.Find("GameCamera").GetComponent<Camera>();

        // One unit higher than the dialogue bubbles.
        Vector3 pos = gameCamera.WorldToViewportPoint(speaker.transform.position + (Vector3.up * 6.67f));

        bubbles[idbubble].transform.position = cam.ViewportToWorldPoint(pos);
        
        for (int i = 0; i < bubbles.Length; i++)
            bubbles[i].SetActive(false);

        if (text != "")
        {
            bubbles[idbubble].SetActive(true);
            bubbles[idbubble].GetComponentInChildren<TextMesh>().text = text;
            int lineCount = Mathf.Clamp(LineCount(text), 1, 3);
            bubbles[idbubble].transform.GetChild(0).GetComponentInChildren<MeshRenderer>().material.mainTexture = Resources.Load("Textures/bubble" + (idbubble+1) + "_" + lineCount) as Texture;
        }

        Invoke("EndSpeech", 5);
    }

    /// <summary>
    /// Skipped if a dialogue started meanwhile, so that dialogue's GUI stays visible.
    /// </summary>
    private void EndSpeech()
    {
        if (status == DialogueStatus.PLAYING) return;

        dialogueGUI.SetActive(false);

        for (int i = 0; i < bubbles.Length; i++)
            bubbles[i].SetActive(false);
    }
    /// <summary>
    /// Counts newlines plus one, so a text with two line breaks gives 3.
    /// </summary>
    private int LineCount(string str)
    {
        int count = 1;
        
        foreach (char nextLetter in str)
        {
            if (nextLetter == '\n')
            {
                count++;
            }
        }
        return count;
    }
}
