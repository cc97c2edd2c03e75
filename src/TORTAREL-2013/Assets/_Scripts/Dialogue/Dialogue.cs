/*
 * Holds one dialogue read from an XML text asset under Resources/Dialogues and steps through its
 * sentences by ID. LoadDialogue clears old data, then reads the root's first child as character
 * names and its second child as sentences. StartDialogue must follow a successful load and picks
 * the first start sentence. Moving forward records the previous link, so going back retraces the
 * path taken.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;


public class Dialogue
{
    public string                       dialogueXml = ""; // Nome do arquivo

    public List<string>                 characters;     // Lista com os nomes dos personagens do dialogo
    public List<DialogueSentence>       sentences;      // Lista de todas as frases do dialogo

    /// <summary>
    /// Null until StartDialogue finds a start sentence.
    /// </summary>
    private DialogueSentence            _currentSentence;

    public Dialogue()
    {
        CleanDialogue();
    }

	public void StartDialogue()
	{
        _currentSentence = findStartSentence();
	}

    public void JumpToNext()
    {
        // Pula pro proximo dialogo
        DialogueSentence newSentence = getSentence(_currentSentence.nextSentence);
        // Stores the sentence we came from, so a sentence reached from two places keeps only the
        // latest one.
        newSentence.prevSentence = _currentSentence.ID;
        _currentSentence = newSentence;
    }

    public void JumpToPrev()
    {
        // Volta pro dialogo anterior
        if (_currentSentence.prevSentence != string.Empty)
        {
            // Sentences not reached by JumpToNext keep the previous ID set by their constructor,
            // so going back from them does nothing.
            _currentSentence = getSentence(_currentSentence.prevSentence);
        }
    }

    public DialogueSentence GetCurrentSentence()
    {
        return _currentSentence;
    }


    /// <summary>
    /// Limpa todo o dialogo
    /// </summary>
    private void CleanDialogue()
    {
        dialogueXml = "";
        characters = new List<string>();
        sentences = new List<DialogueSentence>();
    }
	
    /// <summary>
    /// Carrega um dialogo
    /// </summary>
    /// <param name="loadfile">Nome do arquivo a ser carregado</param>
    public bool LoadDialogue(string loadfile)
    {
        if (loadfile == "")
        {
            return false;
        }

        // Clearing comes before the asset lookup, so a missing asset leaves the dialogue empty; an
        // empty name returns earlier and keeps the old data.
        CleanDialogue();

        dialogueXml = loadfile;

        
        // Carrega o arquivo xml
        XmlDocument doc = null;
       
        string path = "Dialogues/" + dialogueXml;
        TextAsset xmlAsset = (TextAsset)Resources.Load(path);

        if (xmlAsset == null)
        {
            return false;
        }
            
        doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(xmlAsset.text);

        // FirstChild must be the root element, so the text cannot start with an XML declaration or
        // a comment.
        XmlNode rootNode = doc.FirstChild;

        // Carrega os personagens
        for (int i = 0; i < rootNode.ChildNodes[0].ChildNodes.Count;i++)
        {
            // A name's position in this list is the index that sentences use in their char
            // attribute.
            string charactername = rootNode.ChildNodes[0].ChildNodes[i].Attributes["name"].Value;
            characters.Add(charactername);

		}

        // Carrega as mensagens
        for (int i = 0; i < rootNode.ChildNodes[1].ChildNodes.Count; i++)
        {
            // Children are read by position: 0 is the text, 1 the triggers to activate, 2 the
            // triggers to deactivate, 3 the answers.
            XmlNode sentenceNode = rootNode.ChildNodes[1].ChildNodes[i];
            
            DialogueSentence ds = new DialogueSentence();
            ds.dialogue = this;
            ds.ID = sentenceNode.Attributes["id"].Value;
            ds.text = sentenceNode.ChildNodes[0].InnerText;

            // Zero-based: char="1" with characters [A, B] makes B the speaker; an index outside
            // the list throws.
            int iChar = Convert.ToInt32(sentenceNode.Attributes["char"].Value);
            ds.character = characters[iChar];

            ds.nextSentence = sentenceNode.Attributes["next"].Value;
            ds.timeout = Convert.ToSingle(sentenceNode.Attributes["timeout"].Value);

            // Only cameraType is optional; a missing id, char, next, timeout, end or start throws.
            if (sentenceNode.Attributes["cameraType"] != null)
            {
                ds.cameraType = sentenceNode.Attributes["cameraType"].Value;
            }

            // Activa os triggers
            for (int j = 0; j < sentenceNode.ChildNodes[1].ChildNodes.Count; j++)
            {
                string trigger = sentenceNode.ChildNodes[1].ChildNodes[j].Attributes["name"].Value;
                ds.activateTriggers.Add(trigger);
            }

            // Adiciona os triggers que podem ser desativados no trigger
            for (int j = 0; j < sentenceNode.ChildNodes[2].ChildNodes.Count; j++)
            {
                string trigger = sentenceNode.ChildNodes[2].ChildNodes[j].Attributes["name"].Value;
                ds.deactivateTriggers.Add(trigger);
            }

            // Add answers
            for (int j = 0; j < sentenceNode.ChildNodes[3].ChildNodes.Count; j++)
            {
                DialogueAnswer da = new DialogueAnswer();
                da.nextSentence = sentenceNode.ChildNodes[3].ChildNodes[j].Attributes["next"].Value;
                da.text = sentenceNode.ChildNodes[3].ChildNodes[j].InnerText;
                ds.answers.Add(da);
            }

            // Only the value 0 clears a flag; 1, yes or any other value sets it.
            ds.endDialogue = true;
            if (sentenceNode.Attributes["end"].Value == "0")
                ds.endDialogue = false;

            ds.startDialogue = true;
            if (sentenceNode.Attributes["start"].Value == "0")
                ds.startDialogue = false;

            sentences.Add(ds);
        }

        Debug.Log("Dialogue loaded!");
        return true;
    }


    /// <summary>
    /// Linear search that returns the first sentence with this ID, or null.
    /// </summary>
    private DialogueSentence getSentence(string ID)
    {
        for (int i = 0; i < sentences.Count; i++)
        {
            if (sentences[i].ID == ID)
            {
                return sentences[i];
            }
        }

        return null;
    }

    /// <summary>
    /// First start sentence in file order, or null if there is none.
    /// </summary>
    private DialogueSentence findStartSentence()
    {
        for (int i = 0; i < sentences.Count; i++)
        {
            if (sentences[i].startDialogue == true)
            {
                return sentences[i];
            }
        }

        return null;
    }
}
