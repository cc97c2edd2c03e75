/*
 * One answer choice: its text and next sentence ID.
 */
using UnityEngine;

public class DialogueAnswer
{
    public string text;
    public string nextSentence;

    public DialogueAnswer()
    {
        text = "";
        nextSentence = "";
    }
}
