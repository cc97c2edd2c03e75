/*
 * Plays the first level and checks the systems around the fight: the CPU partner Terence, enemy AI
 * and its slots, a second player joining, scene triggers and the dialogue they start, the pause
 * menu, the saloon minigame, the boss fight, tutorials and the camera. Triggers are looked up by
 * name through Play.Trigger. Several tests move Bud straight to x = 8 or x = 45, or enable a
 * trigger directly, to skip walking there.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

// The partner, the enemies, joining in, triggers, dialogue, pause, saloon, boss, tutorials, camera.
public class LevelJobTests
{
    [Fact]
    public void CpuPartner_FollowsItsPartner_EatsWhatItHolds_FightsTheEnemies()
    {
        Start("firstLevel_FINAL");
        Character bud = Find<Character>("Bud"), terence = Find<Character>("Terence");
        Hold("D", 90);
        Frames(60);
        // After Bud walks right for 90 frames and another second passes, Terence must have
        // followed to within 4.5 units.
        Assert.True((terence.transform.position - bud.transform.position).magnitude < 4.5f);

        Item beer = Find<Item>("beer");
        beer.transform.position = terence.transform.position;
        Frames(40);
        // Placed at Terence, the beer is eaten within 40 frames: it is no longer eatable and
        // nobody holds it.
        Assert.False(beer.eatable);
        Assert.Null(beer.grabberCharacter);

        Hold("D", 30);
        Frames(600);
        // Bud only walks here, so a first-wave enemy below its starting 60 health shows that
        // Terence fought.
        Assert.Contains(Trigger("firstWave").enemies, e => e.stats.health < 60);
    }

    [Fact]
    public void EnemyAI_TakesSlotsAroundAHero_ClosesIn_AttacksWithCooldowns()
    {
        Start("firstLevel_FINAL");
        Character bud = Find<Character>("Bud"), terence = Find<Character>("Terence");
        Character enemy = Trigger("firstWave").enemies[0];
        bud.transform.position = new Vector3(8, 0.5f, 0);
        Frames(150);
        // Once the wave has closed in, at least one of either hero's slots must hold an
        // evil-faction character.
        Assert.Contains(bud.slots.Concat(terence.slots), s => s.currentCharacter != null && s.currentCharacter.stats.faction == Game.FACTIONS.EVIL);

        int attacks = 0;
        CharacterStateType last = enemy.stateMachine.CurrentState.StateType;
        for (int i = 0; i < 600; i++)
        {
            Frames(1);
            CharacterStateType now = enemy.stateMachine.CurrentState.StateType;
            // Counting only changes into ATTACK makes each attack one count however many frames it
            // lasts; over 600 frames the cooldowns must allow between 2 and 10.
            if (now == CharacterStateType.ATTACK && last != CharacterStateType.ATTACK)
                attacks++;
            last = now;
        }
        Assert.InRange(attacks, 2, 10);
        Assert.True(bud.stats.health + terence.stats.health < 200);
    }

    [Fact]
    public void JoiningIn_ReturnTurnsTheCpuIntoKeyboard2AndBack_TheGuiShowsNameHealthAndController()
    {
        Start("firstLevel_FINAL");
        Character bud = Find<Character>("Bud"), terence = Find<Character>("Terence");
        // Return while Terence is CPU hands him to keyboard 2, and the arrow keys then move him.
        Tap("Return");
        Frames(1);
        Assert.Equal("PLAYER KEYB2", Find<TextMesh>("GUIPlayer2 input").text);
        float x = terence.transform.position.x;
        Hold("LeftArrow", 30);
        Assert.True(terence.transform.position.x < x - 1);

        // A second Return gives him back to the CPU commander.
        Tap("Return");
        Frames(1);
        Assert.Equal("CPU - press ENTER to JOIN", Find<TextMesh>("GUIPlayer2 input").text);
        Assert.IsType<CharacterCommander_CPU>(terence.controller);

        bud.stats.health = 40;
        Frames(1);
        Assert.Equal("Bud", Find<TextMesh>("GUIPlayer1 name").text);
        // 40 of Bud's 100 health scales the bar to 0.4.
        Assert.Equal(0.4f, Find<Transform>("GUIPlayer1 health bar").localScale.x, 3);
    }

    [Fact]
    public void SceneTriggers_WakeEnemies_PlayMusic_KillingAllEnablesTheNext_ThatStartsADialogueAndShowsTheSaloon()
    {
        Start("firstLevel_FINAL");
        SceneTrigger firstWave = Trigger("firstWave");
        // The first wave's enemies stay inactive until Bud walks into the trigger.
        Assert.False(firstWave.enemies[0].gameObject.activeSelf);
        Hold("D", 120);
        Assert.True(firstWave.enemies.All(e => e.gameObject.activeSelf));
        Assert.True(Printed("sound music_street"));

        // Zeroing every enemy's health clears the wave; two frames later a dialogue is playing and
        // the next objective names the saloon.
        foreach (Character enemy in firstWave.enemies)
            enemy.stats.health = 0;
        Frames(2);
        Assert.Equal(Dialogueview.DialogueStatus.PLAYING, Dialogueview.Instance.status);
        Assert.Equal("saloon", Find<NextObjective>("nextObjective").nextObjective);

        // The saloon, its door animation and the objective marker come only once the dialogue
        // moves on.
        Dialogueview.Instance.JumpToNextSentence();
        Frames(2);
        Assert.NotNull(GameObject.Find("saloon"));
        Assert.True(Printed("animation saloonDoorOpen"));
        Assert.True(Find<Renderer>("nextObjective").enabled);
    }

    [Fact]
    public void Dialogue_SentencesTimeOutOrAreSkipped_PlayersStandStill_GuiHides_CameraZooms()
    {
        Start("firstLevel_FINAL");
        Character bud = Find<Character>("Bud");
        Trigger("dialogueTrigger").enable = true;
        Frames(2);
        Dialogueview view = Dialogueview.Instance;
        Assert.Equal("1", view.currentSentence);
        Assert.Contains(Object.FindObjectsOfType<TextMesh>(), t => t.text.StartsWith("Questi erano"));
        Assert.Equal(CharacterStateType.DIALOGUE, bud.stateMachine.CurrentState.StateType);
        // During dialogue the player GUI and the camera edges are gone from the scene, so
        // GameObject.Find returns null.
        Assert.Null(GameObject.Find("GUIPlayer1"));
        Assert.Null(GameObject.Find("cameraEdges"));

        // A tap right at the start does not skip the first sentence; after 90 frames the same key
        // moves on to the second.
        Tap("R");
        Assert.Equal("1", view.currentSentence);
        Frames(90);
        Assert.True(Find<Camera>("GameCamera").orthographicSize < 4.5f);
        Hold("D", 10);
        // Bud stays at x = 0 while D is held, because players stand still during dialogue.
        Assert.Equal(0, bud.transform.position.x);
        Tap("R");
        Assert.Equal("2", view.currentSentence);
        // By the second sentence the trigger toward the saloon is on and the first wave's is off.
        Assert.True(Trigger("toSaloon").enable);
        Assert.False(Trigger("firstWave").enable);

        // Just over three seconds lets the last sentence time out, after which the GUI and camera
        // edges return.
        Frames(3 * 60 + 5);
        Assert.NotEqual(Dialogueview.DialogueStatus.PLAYING, view.status);
        Assert.NotNull(GameObject.Find("GUIPlayer1"));
        Assert.NotNull(GameObject.Find("cameraEdges"));
    }

    [Fact]
    public void Pause_EscapePauses_UpDownPicks_ConfirmResumesOrGoesToTheMenu()
    {
        Start("firstLevel_FINAL");
        Tap("Escape");
        // Pausing sets the time scale to 0, yet Host keeps running frames, so the pause menu still
        // reads keys.
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(GameObject.Find("pauseMenu"));
        Tap("Space");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("pauseMenu"));

        Tap("Escape");
        // W moves the pause menu's choice up and Space confirms it; the time scale is back at 1
        // after leaving for the menu.
        Tap("W");
        Tap("Space");
        Assert.Equal("MainMenuScreen", Host.scene);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SaloonMinigame_SlapsThrowEnemiesOutOfTheWindows_ThenFiveMore_AndItEnds()
    {
        Start("firstLevel_FINAL");
        Character bud = Find<Character>("Bud"), terence = Find<Character>("Terence");
        // A base commander keeps Terence still, so his z can be compared at the end.
        terence.ChangeController<CharacterCommander>();
        float z = terence.transform.position.z;
        Trigger("toSaloon").enable = true;
        Frames(2);
        // Stepping onto the saloon puts Bud into the minigame and zooms the camera out.
        bud.transform.position = GameObject.Find("saloon").transform.position;
        Frames(2);
        Assert.Equal(CharacterStateType.MINIGAME, bud.stateMachine.CurrentState.StateType);
        Assert.True(PixelPerfectCamera.zoomOut);

        // Sixteen slaps, each Tap lasting two frames, leave five enemy clones in the scene, and
        // the minigame ends with Bud idle and the camera zoomed back in.
        for (int i = 0; i < 16; i++)
            Tap("R");
        Frames(120);

        Assert.Equal(5, Object.FindObjectsOfType<Character>().Count(c => c.name == "enemy(Clone)"));
        Assert.Equal(CharacterStateType.IDLE, bud.stateMachine.CurrentState.StateType);
        Assert.False(PixelPerfectCamera.zoomOut);
        Assert.True(Trigger("endMinigameSaloon").enable);
        Assert.True(Printed("--->HIT GROUND"));
        Assert.Equal(z, terence.transform.position.z);
    }

    [Fact]
    public void BossFight_BombsFallAndExplode_ThrownTntFliesAtTheBoss_SpawnerDropsItems_DefeatLoadsTheCredits()
    {
        Start("firstLevel_FINAL");
        Character bud = Find<Character>("Bud"), terence = Find<Character>("Terence");
        bud.transform.position = new Vector3(45, 0.5f, 0);
        Frames(2);
        Character boss = Find<Character>("Boss");
        // The boss gets a commander that does nothing by itself, so the heroes' health drops in
        // this fight come from other sources.
        boss.ChangeController<CharacterCommander>();
        Assert.True(Printed("sound music_boss"));

        Frames(300);
        Assert.Contains(Object.FindObjectsOfType<Item>(), i => i.name == "beer(Clone)" || i.name == "beancan(Clone)");
        // Among the kinematic bombs, the one with the highest countdown is taken, the last to go
        // off; int.Parse expects the countdown text to be a whole number.
        ItemTnt tnt = Object.FindObjectsOfType<ItemTnt>().Where(t => t.GetComponent<Rigidbody>().isKinematic)
            .OrderBy(t => int.Parse(t.countdownText.text)).Last();
        tnt.transform.position = bud.transform.position + new Vector3(1.5f, 0, 0);
        // Walking into the bomb picks it up, and Y throws it right, more than half a unit in ten
        // frames.
        Hold("D", 20);
        Assert.Equal(bud, tnt.grabberCharacter);
        float x = tnt.transform.position.x;
        Tap("Y");
        Frames(10);
        Assert.True(tnt.transform.position.x > x + 0.5f);

        Frames(900);
        Assert.Contains(Object.FindObjectsOfType<SpriteAnimator>(), a => a.name == "explosion(Clone)");
        Assert.True(bud.stats.health + terence.stats.health + boss.stats.health < 400);

        // Zeroing the boss's health loads the credits within three frames.
        boss.stats.health = 0;
        Frames(3);
        Assert.Equal("Credits", Host.scene);

        // A second run without Terence checks that the boss fight with one hero raises no errors
        // and still has more than one bomb.
        Start("firstLevel_FINAL");
        Find<Character>("Terence").gameObject.SetActive(false);
        Game.instance.SomethingIsChanged();
        Frames(1);
        Find<Character>("Bud").transform.position = new Vector3(45, 0.5f, 0);
        Frames(240);
        Assert.Equal(0, Host.errors);
        Assert.True(Object.FindObjectsOfType<ItemTnt>().Length > 1);
    }

    [Fact]
    public void Tutorials_MoveThenCombatHintForANewPlayer_HealHintWhenKnockedOut()
    {
        Start("firstLevel_FINAL");
        Assert.NotNull(GameObject.Find("Move_Keyb1"));
        // After five seconds the movement hint gives way to the combat hint.
        Frames(5 * 60);
        Assert.Null(GameObject.Find("Move_Keyb1"));
        Assert.NotNull(GameObject.Find("Combat_Keyb1"));

        // Bud knocked out by zero health brings up the heal hint.
        Find<Character>("Bud").stats.health = 0;
        Frames(2);
        Assert.NotNull(GameObject.Find("Heal_Keyb1"));
    }

    [Fact]
    public void CameraDirector_FollowsTheHeroesMidpoint_ZoomsOutInTheBossFight()
    {
        Start("firstLevel_FINAL");
        Transform director = Find<Transform>("Director");
        Hold("D", 60);
        Frames(60);
        Character bud = Find<Character>("Bud"), terence = Find<Character>("Terence");
        // The director's x must match the heroes' midpoint to zero decimals.
        Assert.Equal((bud.transform.position.x + terence.transform.position.x) / 2, director.position.x, 0);

        bud.transform.position = new Vector3(45, 0.5f, 0);
        Frames(120);
        // In the boss area the camera's orthographic size reaches 7.5.
        Assert.Equal(7.5f, Find<Camera>("GameCamera").orthographicSize);
    }
}
