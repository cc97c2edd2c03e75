/*
 * Drives Bud with keys in the first level and checks movement, damage, parrying, rage, eating,
 * weapons and throws. Opponents come from Play.Foe, so they only attack when Play.Strike makes
 * them. Expected health is written as its arithmetic: a base blow of 10 times its multipliers.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

// Moving, attacking, parrying, Bambino's rage, food, weapons, grabbing and throwing.
public class FightJobTests
{
    [Fact]
    public void Moving_WalksFacingTheWayItGoes_IdleWhenStopped()
    {
        Start("firstLevel_FINAL");
        Character bud = Find<Character>("Bud");
        Hold("A", 30);
        Assert.Equal(CharacterStateType.WALK, bud.stateMachine.CurrentState.StateType);
        // A sprite x scale of -1 is how facing left shows.
        Assert.Equal(-1, bud.view.sprite.transform.localScale.x);
        Assert.True(bud.transform.position.x < -1.5f);
        // Hold releases without running a frame, so these three frames are what it takes to fall
        // back to idle.
        Frames(3);
        Assert.Equal(CharacterStateType.IDLE, bud.stateMachine.CurrentState.StateType);

        // Swapping the commander and the input manager lets the axis set through Host drive Bud,
        // and a stick value of -1 moves him toward positive z.
        bud.ChangeController<CharacterCommander_Player>();
        bud.ChangeInputManager<PlayerInputManager_GamePadXB1>();
        Host.SetAxis("XBOX_LSTICK_Y", -1);
        Frames(30);
        Assert.True(bud.transform.position.z > 1.5f);
    }

    [Fact]
    public void Attacking_TheBlowLandsOnItsFrame_TakesHealthAndInterrupts()
    {
        Start("firstLevel_FINAL");
        Character bud = Find<Character>("Bud");
        Character foe = Foe(0, new Vector3(1.2f, 0, 0));
        Host.Press("R");
        // Until the animator reaches the attack's action frame, the foe must keep its full 60
        // health, so damage lands on that frame and not when the key goes down.
        do
        {
            Assert.Equal(60, foe.stats.health);
            Frames(1);
        }
        while (bud.view.animator.frame < bud.stats.GetAttack(0).actionFrame);
        Host.Release("R");
        Frames(1);

        // 60 minus a blow of 10 times 1.5, the strength Bud returns to once the beer wears off in
        // the food test.
        Assert.Equal(60 - 10 * 1.5f, foe.stats.health);
        Assert.Equal(CharacterStateType.INTERRUPTED, foe.stateMachine.CurrentState.StateType);
        Assert.True(Printed("sound schiaffo01_t"));
        Frames(40);
        Assert.Equal(CharacterStateType.IDLE, foe.stateMachine.CurrentState.StateType);
    }

    [Fact]
    public void Parrying_BlocksFromTheFront_NotFromBehind()
    {
        Start("firstLevel_FINAL");
        Character bud = Find<Character>("Bud");
        Character foe = Foe(0, new Vector3(1.2f, 0, 0));
        // Turns the foe to face left, toward Bud, so the parry meets the blow from the front.
        foe.view.sprite.transform.localScale = new Vector3(-1, 1.1547f, 1);
        Host.Press("Y");
        Frames(2);
        Assert.Equal(CharacterStateType.PARRY, bud.stateMachine.CurrentState.StateType);

        Strike(foe, bud);
        Assert.Equal(100, bud.stats.health);

        // Turning Bud away makes the same blow arrive from behind, so the parry no longer stops it
        // and he loses 5 health.
        bud.view.sprite.transform.localScale = new Vector3(-1, 1.1547f, 1);
        Strike(foe, bud);
        Assert.Equal(95, bud.stats.health);
    }

    [Fact]
    public void BambinosRage_EachHitTakenMultipliesHisNextBlow_ThenWearsOff()
    {
        Start("firstLevel_FINAL");
        Character bud = Find<Character>("Bud");
        Character foe = Foe(0, new Vector3(1.2f, 0, 0));
        foe.stats.health = 1000;
        Strike(foe, bud);
        Strike(foe, bud);

        Tap("R");
        Frames(20);
        // Two hits taken make the next blow three times as strong: 10 * 3 * 1.5 = 45.
        Assert.Equal(1000 - 10 * 3 * 1.5f, foe.stats.health);

        Strike(foe, bud);
        // After eleven seconds the rage from the last hit has worn off: 1000 - 45 - 15 = 940.
        Frames(11 * 60);
        Tap("R");
        Frames(20);
        Assert.Equal(1000 - 45 - 15, foe.stats.health);
    }

    [Fact]
    public void Food_PickedUpAndEaten_GivesHealthAndTheBeersBoostForFiveSeconds()
    {
        Start("firstLevel_FINAL");
        Character bud = Find<Character>("Bud");
        Item beer = Find<Item>("beer");
        bud.transform.position = beer.transform.position;
        Frames(2);
        Assert.Equal(bud, beer.grabberCharacter);

        Tap("R");
        Assert.Equal(CharacterStateType.EAT, bud.stateMachine.CurrentState.StateType);
        Frames(30);
        Assert.Equal(CharacterStateType.IDLE, bud.stateMachine.CurrentState.StateType);
        Assert.Equal(150, bud.stats.health);
        // While the beer lasts, strength 1.5 becomes 2.5 and resistance 1 becomes 2.
        Assert.Equal(2.5f, bud.stats.strength);
        Assert.Equal(2, bud.stats.resistance);

        Frames(5 * 60);
        Assert.Equal(1.5f, bud.stats.strength);
        Assert.Equal(1, bud.stats.resistance);
    }

    [Fact]
    public void Weapon_MultipliesDamage_WearsDownAndBreaks()
    {
        Start("firstLevel_FINAL");
        Character bud = Find<Character>("Bud");
        Item bottle = Find<Item>("bottle");
        bud.transform.position = bottle.transform.position;
        Frames(2);
        Character foe = Foe(0, new Vector3(1.2f, 0, 0));
        foe.stats.health = 1000;

        for (int i = 0; i < 3; i++)
        {
            Tap("R");
            Frames(40);
        }

        // With the bottle, each of the three blows deals 10 * 2 * 1.5 = 30, so 90 in all.
        Assert.Equal(1000 - 3 * 10 * 2 * 1.5f, foe.stats.health);
        // Unity's overloaded == reports a destroyed object as null, which Assert.Null would not
        // see.
        Assert.True(bottle == null);
        Assert.True(Printed("sound bottleBreak"));
        Assert.Null(bud.view.GetFirstItemInHand());
    }

    [Fact]
    public void KnockedOutEnemy_IsGrabbedByAStrongHero_ThrownAtOtherEnemies_LandsOnTheGround()
    {
        Start("firstLevel_FINAL");
        Character bud = Find<Character>("Bud");
        Character foe = Foe(0, new Vector3(1.2f, 0, 0));
        Character other = Foe(1, new Vector3(4.9f, 0, 0));
        // 5 health is below one blow of 15, so the first hit knocks the foe out.
        foe.stats.health = 5;
        Tap("R");
        Frames(20);
        Assert.Equal(CharacterStateType.KO, foe.stateMachine.CurrentState.StateType);

        Hold("A", 20);
        Frames(120);
        Hold("D", 30);
        Frames(2);
        ItemCharacter grabbed = foe.GetComponent<ItemCharacter>();
        Assert.Equal(bud, grabbed.grabberCharacter);

        // Y throws the held foe toward the second foe, placed 4.9 units to Bud's right.
        Tap("Y");
        Frames(90);
        Assert.Null(grabbed.grabberCharacter);
        Assert.True(other.stats.health < 60);
        Assert.True(Printed("--->HIT GROUND"));
    }
}
