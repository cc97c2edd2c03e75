using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

// The rules under the AI, the attacks, the selection, the dialogue and the triggers.
public class DataRuleTests
{
    [Fact]
    public void SearchAndAttack_PicksTheNearestReachableHero_AndItsNearestFreeInnerSlot()
    {
        Start("firstLevel_FINAL");
        Character bud = Find<Character>("Bud"), terence = Find<Character>("Terence");
        Character foe = Foe(0, new Vector3(4, 0, 0));
        var search = AITask.Create<AITask_SearchAndAttack>(foe.controller);
        var heroes = new List<Character> { bud, terence };
        // Bud is the nearest hero to a foe at x = 4.
        Assert.Equal(bud, search.FindTheNearestCharacter(heroes));
        AITask.Create<AITask_Wait>(foe.controller).Update();
        Assert.True(foe.controller.moveDirection.x > 0);

        bud.slots[0].SetCharacter(terence);
        bud.slots[1].SetCharacter(terence);
        // With Bud's slots 0 and 1 taken, he no longer counts as reachable unless the extra
        // argument is true.
        Assert.Equal(terence, search.FindTheNearestCharacter(heroes));
        Assert.Equal(bud, search.FindTheNearestCharacter(heroes, true));
        // With true, slot 3 is the nearest free inner slot; without it, none is offered.
        Assert.Equal(bud.slots[3], search.FindTheNearestFreeSlot(bud, foe.transform.position, true));
        Assert.Null(search.FindTheNearestFreeSlot(bud, foe.transform.position));

        bud.slots[1].Empty();
        // Freeing slot 1 makes it the nearest again.
        Assert.Equal(bud.slots[1], search.FindTheNearestFreeSlot(bud, foe.transform.position, true));
        terence.stats.health = 0;
        bud.view.sprite.gameObject.SetActive(false);
        // A dead hero and one whose sprite is hidden are both passed over.
        Assert.Null(search.FindTheNearestCharacter(heroes));
    }

    [Fact]
    public void GetAttack_ByIndexSkipsDisabledAttacks_ByName()
    {
        Start("firstLevel_FINAL");
        CharacterStats stats = Find<Character>("Bud").stats;
        stats.attacks[0].enabled = false;
        // With the first attack off, index 0 lands on punch and index 1 on nothing, so indices
        // count enabled attacks only.
        Assert.Equal("punch", stats.GetAttack(0).name);
        Assert.Null(stats.GetAttack(1));
        Assert.Equal("slap", stats.GetAttack("slap").name);
        Assert.Null(stats.GetAttack("kick"));
    }

    [Fact]
    public void SelectionButton_WrapsAround_SkippingTheOtherPlayersInput()
    {
        Start("PlayerSelectionScreen");
        PlayerSelectionButton button = Find<PlayerSelectionButton>("player1Button");
        button.type = Game.INPUTTYPE.GAMEPAD2;
        // Stepping past the end wraps around and skips the input the other player holds, here CPU.
        button.ChangeInput(1, Game.INPUTTYPE.CPU);
        Assert.Equal(Game.INPUTTYPE.KEYBOARD1, button.type);
        button.ChangeInput(-1, Game.INPUTTYPE.CPU);
        Assert.Equal(Game.INPUTTYPE.GAMEPAD2, button.type);
        button.type = Game.INPUTTYPE.CPU;
        // Here the other player holds KEYBOARD1, so one step from CPU lands on KEYBOARD2.
        button.ChangeInput(1, Game.INPUTTYPE.KEYBOARD1);
        Assert.Equal(Game.INPUTTYPE.KEYBOARD2, button.type);
        button.ChangeInput(-1, Game.INPUTTYPE.KEYBOARD1);
        Assert.Equal(Game.INPUTTYPE.CPU, button.type);
        Assert.Equal("CPU", button.text.text);
    }

    [Fact]
    public void Dialogue_LoadsItsXml_GoesToTheNextSentenceAndBack()
    {
        Start("firstLevel_FINAL");
        var dialogue = new Dialogue();
        // A dialogue that does not exist loads nothing and reports false.
        Assert.False(dialogue.LoadDialogue("nothing"));
        Assert.True(dialogue.LoadDialogue("street01"));
        Assert.Equal(new[] { "Bud", "Terence" }, dialogue.characters);
        Assert.Equal(3, dialogue.sentences.Count);

        dialogue.StartDialogue();
        DialogueSentence first = dialogue.GetCurrentSentence();
        Assert.Equal("Bud", first.character);
        Assert.Equal("zoom", first.cameraType);
        dialogue.JumpToNext();
        DialogueSentence second = dialogue.GetCurrentSentence();
        Assert.Equal(new[] { "toSaloon" }, second.activateTriggers);
        Assert.Equal(new[] { "firstWave" }, second.deactivateTriggers);
        dialogue.JumpToNext();
        Assert.True(dialogue.GetCurrentSentence().endDialogue);
        // Two steps back from the third sentence return to the first.
        dialogue.JumpToPrev();
        dialogue.JumpToPrev();
        Assert.Equal(first, dialogue.GetCurrentSentence());
    }

    [Fact]
    public void SceneTrigger_AnswersHeroesOnly()
    {
        Start("firstLevel_FINAL");
        Character foe = Foe(0, Vector3.zero);
        foe.transform.position = new Vector3(45, 0.5f, 0);
        Frames(2);
        // An enemy in the boss trigger's area does not set it off.
        Assert.Null(GameObject.Find("Boss"));

        Find<Character>("Bud").transform.position = new Vector3(45, 0.5f, 3);
        Frames(2);
        Assert.NotNull(GameObject.Find("Boss"));
    }
}
