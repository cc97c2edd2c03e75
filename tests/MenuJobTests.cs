/*
 * Walks through the main menu, the credits, the player selection screen with its cutscene, and the
 * start of the level. It checks which scene Host reports and what the screens show, running a
 * fixed number of frames before each check because scene changes wait for a transition.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

// The menus, the player selection and its cinema, and the level's start.
public class MenuJobTests
{
    [Fact]
    public void MainMenu_RightCyclesTheButtons_ConfirmLoadsTheChoiceAfterThePixelTransition()
    {
        Start("MainMenuScreen");
        Tap("Return");
        // 30 frames after confirming, the main menu is still up because the pixel transition
        // delays the load.
        Frames(30);
        Assert.Equal("MainMenuScreen", Host.scene);
        Frames(200);
        Assert.Equal("PlayerSelectionScreen", Host.scene);

        Start("MainMenuScreen");
        // One RightArrow reaches the credits button; in the third run two D taps reach quit, which
        // sets Host.quit.
        Tap("RightArrow");
        Frames(40);
        Tap("Space");
        Frames(230);
        Assert.Equal("Credits", Host.scene);

        Start("MainMenuScreen");
        Tap("D");
        Frames(40);
        Tap("D");
        Frames(40);
        Tap("R");
        Frames(230);
        Assert.True(Host.quit);
    }

    [Fact]
    public void Credits_AfterTwoSecondsAnyKeyLeadsBackToTheMainMenu()
    {
        Start("Credits");
        // Start's two frames, these 60 and the Tap's two make 64, short of two seconds, so this
        // key is ignored.
        Frames(60);
        Tap("T");
        Frames(200);
        Assert.Equal("Credits", Host.scene);

        // Well over two seconds have now passed, so this key leads back to the menu.
        Tap("T");
        Frames(200);
        Assert.Equal("MainMenuScreen", Host.scene);
    }

    [Fact]
    public void PlayerSelection_ChangesTheSelectedPlayersInput_EscapeGoesBack()
    {
        Start("PlayerSelectionScreen");
        // UpArrow cycles player 1's input; RightArrow then selects player 2, whose input S cycles
        // to GAMEPAD2, which is also stored in Game.instance.
        Tap("UpArrow");
        Frames(30);
        Assert.Equal("KEYBOARD2", Find<TextMesh>("player1Button text").text);
        Tap("RightArrow");
        Frames(30);
        Tap("S");
        Frames(30);
        Assert.Equal("GAMEPAD2", Find<TextMesh>("player2Button text").text);
        Assert.Equal(Game.INPUTTYPE.GAMEPAD2, Game.instance.player2InputType);

        Tap("Escape");
        Frames(2);
        Assert.Equal("MainMenuScreen", Host.scene);
    }

    [Fact]
    public void Cinema_SiCapoTellsHisStory_TrinityAndBambinoStopHim()
    {
        Start("PlayerSelectionScreen");
        Frames(300);
        Assert.Contains(Object.FindObjectsOfType<TextMesh>(), t => t.name.StartsWith("bubble") && t.text != string.Empty);

        Character trinity = Find<Character>("trinity"), bambino = Find<Character>("bambino");
        bool slap = false;
        // The loop allows up to 1500 frames for trinity or bambino to attack and stops at the
        // first attack.
        for (int i = 0; i < 1500 && !slap; i++)
        {
            Frames(1);
            slap = trinity.stateMachine.CurrentState.StateType == CharacterStateType.ATTACK
                || bambino.stateMachine.CurrentState.StateType == CharacterStateType.ATTACK;
        }
        Assert.True(slap);
        Assert.Contains(Object.FindObjectsOfType<TextMesh>(), t => t.name.StartsWith("bubble") && t.text != string.Empty);
    }

    [Fact]
    public void LevelStart_PlayersGetTheControllersChosen()
    {
        Start("PlayerSelectionScreen");
        Tap("RightArrow");
        Frames(30);
        // W changes player 2's input, and Return then starts the level with Terence under keyboard
        // 2.
        Tap("W");
        Frames(30);
        Tap("Return");
        Frames(3);

        Assert.Equal("firstLevel_FINAL", Host.scene);
        Assert.Equal("PLAYER KEYB1", Find<Character>("Bud").controller.ToString());
        Assert.Equal("PLAYER KEYB2", Find<Character>("Terence").controller.ToString());
    }
}
