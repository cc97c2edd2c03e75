using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

// The rules the fights rest on: hit resolution, combat filters, grabbing, knocked-out heroes.
public class CombatRuleTests
{
    [Fact]
    public void Hits_DamageIsStrengthOverResistance_ThresholdsPickInterruptedStunnedOrKnockedOut()
    {
        Start("firstLevel_FINAL");
        Character bud = Find<Character>("Bud");
        Character foe = Foe(0, new Vector3(1.2f, 0, 0));
        bud.stats.strength = 2;
        foe.stats.resistance = 4;
        Strike(bud, foe);
        // Damage is base 10 times strength over resistance: 10 * 2 / 4 = 5, so 60 becomes 55, too
        // little to interrupt.
        Assert.Equal(60 - 10 * 2 / 4, foe.stats.health);
        Assert.Equal(CharacterStateType.IDLE, foe.stateMachine.CurrentState.StateType);

        foe.stats.health = 20;
        foe.stats.resistance = 2;
        Strike(bud, foe);
        // 10 * 2 / 2 = 10 takes 20 down to 10, which stuns instead of interrupting.
        Assert.Equal(10, foe.stats.health);
        Assert.Equal(CharacterStateType.STUNNED, foe.stateMachine.CurrentState.StateType);
        Frames(6 * 60);
        Assert.Equal(CharacterStateType.IDLE, foe.stateMachine.CurrentState.StateType);

        // The next 10 points take health to 0, so this hit knocks out.
        Strike(bud, foe);
        Assert.Equal(CharacterStateType.KO, foe.stateMachine.CurrentState.StateType);
        Assert.True(foe.IsInactive());
    }

    [Fact]
    public void Parry_AnUnparryableAttackGetsThroughFromTheFront()
    {
        Start("firstLevel_FINAL");
        Character bud = Find<Character>("Bud");
        Character foe = Foe(0, new Vector3(1.2f, 0, 0));
        // An x scale of -1 turns the foe to face left, toward Bud.
        foe.view.sprite.transform.localScale = new Vector3(-1, 1.1547f, 1);
        AttackDefinition unparryable = foe.stats.GetAttack(0);
        unparryable.inparable = true;
        Host.Press("Y");
        Strike(foe, bud, unparryable);
        // Bud parries, yet the unparryable blow costs him 5 of his 100.
        Assert.Equal(95, bud.stats.health);
    }

    [Fact]
    public void Bambino_HisBlowResetsTheMultiplier()
    {
        Start("firstLevel_FINAL");
        Character bud = Find<Character>("Bud");
        Character foe = Foe(0, new Vector3(1.2f, 0, 0));
        foe.stats.health = 1000;
        Strike(foe, bud);
        Strike(bud, foe);
        // One hit taken doubles Bud's next blow: 10 * 2 * 1.5 = 30.
        Assert.Equal(1000 - 30, foe.stats.health);
        Strike(bud, foe);
        // With no new hit between, the multiplier is back to 1: 10 * 1.5 = 15.
        Assert.Equal(1000 - 30 - 15, foe.stats.health);
    }

    [Fact]
    public void Beancan_BoostsSpeedOnly_ForFiveSeconds()
    {
        Start("firstLevel_FINAL");
        Character bud = Find<Character>("Bud");
        bud.transform.position = Find<Item>("beancan").transform.position;
        Frames(2);
        Tap("R");
        Frames(30);
        // The bean can doubles speed from 1 to 2, while strength stays at Bud's 1.5.
        Assert.Equal(2, bud.stats.speed);
        Assert.Equal(1.5f, bud.stats.strength);
        Frames(5 * 60);
        Assert.Equal(1, bud.stats.speed);
    }

    [Fact]
    public void Grabbing_NeedsAFreeHand_TheRightFaction_AndStrengthForAKnockedOutEnemy()
    {
        Start("firstLevel_FINAL");
        Character bud = Find<Character>("Bud"), terence = Find<Character>("Terence");
        Item beer = Find<Item>("beer"), beancan = Find<Item>("beancan"), bottle = Find<Item>("bottle");
        // Walking over an item grabs it; two items fill both hands, so the third is refused.
        foreach (Item item in new[] { beer, beancan, bottle })
        {
            bud.transform.position = item.transform.position;
            Frames(2);
        }
        Assert.Equal(bud, beer.grabberCharacter);
        Assert.Equal(bud, beancan.grabberCharacter);
        Assert.Null(bottle.grabberCharacter);
        Assert.True(Printed("NO FREE HANDS"));

        Character foe = Foe(0, new Vector3(0, 0, 3));
        foe.transform.position = bottle.transform.position;
        Frames(2);
        // The foe standing on the bottle does not pick it up.
        Assert.Null(bottle.grabberCharacter);

        foe.stats.health = 0;
        foe.stateMachine.SetState(CharacterStateType.KO);
        Frames(3 * 60);
        // A plain commander keeps Terence where the test puts him.
        terence.ChangeController<CharacterCommander>();
        terence.transform.position = foe.transform.position;
        Frames(2);
        Assert.Null(foe.GetComponent<ItemCharacter>().grabberCharacter);

        terence.stats.strength = 1.4f;
        // Stepping away and back makes the overlap begin anew, since the grab fires only when an
        // overlap starts.
        terence.transform.position = Vector3.zero;
        Frames(2);
        terence.transform.position = foe.transform.position;
        Frames(2);
        Assert.Equal(terence, foe.GetComponent<ItemCharacter>().grabberCharacter);
    }

    [Fact]
    public void KnockedOutHero_GetsUpAfterTenSeconds()
    {
        Start("firstLevel_FINAL");
        Character bud = Find<Character>("Bud");
        Character foe = Foe(0, new Vector3(1.2f, 0, 0));
        bud.stats.health = 3;
        Strike(foe, bud);
        Assert.Equal(CharacterStateType.KO, bud.stateMachine.CurrentState.StateType);
        // Still down at 9 seconds, up by 10.
        Frames(9 * 60);
        Assert.Equal(CharacterStateType.KO, bud.stateMachine.CurrentState.StateType);
        Frames(60);
        Assert.Equal(CharacterStateType.IDLE, bud.stateMachine.CurrentState.StateType);
    }
}
