/*
 * Plays whole battles frame by frame through the Play helpers and checks the console's narration
 * and health lines, the attack bar and the defence arrows. Take returns only what was printed
 * since its last call, so each assertion sees just the output of the steps before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests : Play
{
    [Fact]
    public void StrengthAtSpaceSetsTheDamageAndTheRemark()
    {
        Load(1);
        Until(() => Take().Contains("menuNarration"));
        Choose(1, 1);
        // Choose(1, 1) opens the attack on the first target, and the following 11 frames put the
        // bar at 11/30, one thirtieth per frame.
        for (int i = 0; i < 11; i++)
        {
            Frame();
        }
        var beat = (BinauralBeat)UnityEngine.Object.FindObjectOfType(typeof(BinauralBeat));
        Assert.Equal(11f / 30, Levels.attackBar.fillAmount, 3);
        // The beat follows the bar: 30 + 11/30 × 570 gives a base frequency of 239.
        Assert.Equal(30 + Levels.attackBar.fillAmount * 570, beat.baseFrequency, 1);
        // Space lands on the next frame, at 12/30 of the bar. That fraction of the full damage of
        // 10 is the 4 that leaves 46. After Press's release frame the bar reads 0.
        Press(KeyCode.Space);
        Assert.Equal(0, Levels.attackBar.fillAmount);
        Defend();
        var heard = Take();
        Assert.Contains("punchStrengthNarration 1", heard);
        Assert.Contains("Bazarov: hp: 46, damage: 4", heard);

        // Strike(29) lands at 30 frames, a full bar, for the whole 10 and the third remark.
        Strike(29);
        Defend();
        heard = Take();
        Assert.Contains("punchStrengthNarration 3", heard);
        Assert.Contains("Bazarov: hp: 36, damage: 10", heard);
    }

    [Fact]
    public void DefenceAsksForTheArrowOfTheSound()
    {
        Load(2);
        Press(KeyCode.Space);
        // Each case waits for the first turn it fits: a reverse answered with the opposite, a
        // diagonal pressed key by key, a wrong and a missing answer, and last a diagonal left half
        // pressed. Other turns are answered as asked.
        var cases = new List<(Func<bool> fits, Action answer, string outcome)>();
        // Asked differs from Shown only while a red arrow is lit, since Play turns a red arrow
        // into its opposite.
        cases.Add((() => Shown != Asked, () => Frame(Keys(Asked)), "Success"));
        cases.Add((() => Asked.IsDiagonal(), () =>
        {
            Frame(Keys(Asked)[0]);
            Assert.DoesNotContain("Success", Take());
            Frame(Keys(Asked));
        }, "Success"));
        cases.Add((() => !Asked.IsDiagonal(), () => Frame(Keys(Asked.Opposite())), "Player: hp:"));
        cases.Add((() => true, () => Until(() => Shown == Direction.NONE), "Player: hp:"));
        // FirstOrDefault takes cases in list order, and the catch-all above fits every turn. This
        // case can therefore only be picked once that one is removed, and the count check keeps it
        // for last.
        cases.Add((() => Asked.IsDiagonal() && cases.Count == 1, () => Press(Keys(Asked)[0]), "Player: hp: 0"));
        while (cases.Count > 0)
        {
            if (!Defending)
            {
                Choose(1, 1);
                Until(() => Defending);
            }
            Until(() => Shown != Direction.NONE || !Defending);
            // The arrow check stops a case from being taken when the wait above ended because the
            // defence did.
            var turn = cases.FirstOrDefault(c => Shown != Direction.NONE && c.fits());
            // The default tuple has a null answer. The turn is then answered as asked until the
            // arrow goes, or, if the defence ended, the loop restarts it.
            if (turn.answer == null)
            {
                Until(() => Shown == Direction.NONE, () => Keys(Asked));
                continue;
            }
            Take();
            turn.answer();
            Assert.Contains(turn.outcome, Take());
            cases.Remove(turn);
        }
    }

    [Fact]
    public void DarkManTakesNoAttackUntilThePrimusIsPlacedAndLit()
    {
        Load(0);
        Press(KeyCode.Space);
        Press(KeyCode.UpArrow);
        Choose(1);
        Defend();
        Choose(2);
        Defend();
        // Before the primus is placed, both attack choices fail. Splitting on the name and
        // subtracting one counts how often it appears.
        Assert.Equal(2, Take().Split("attackFailNarration").Length - 1);
        Choose(3, 2);
        Defend();
        Assert.Contains("primusPutNarration", Take());
        var heard = "";
        // Three full hits take the shadow from 50 to 20, and primusOutNarration must not appear
        // before the last of them.
        for (int hp = 40; hp >= 20; hp -= 10)
        {
            Assert.DoesNotContain("primusOutNarration", heard);
            Strike(29);
            Defend();
            Assert.Contains($"Shadow: hp: {hp}, damage: 10", heard = Take());
        }
        Assert.Contains("primusOutNarration", heard);
        Choose(1);
        Defend();
        Assert.Contains("attackFailNarration", Take());
        Choose(2);
        Defend();
        Assert.Contains("primusLitNarration", Take());
        Strike(29);
        Defend();
        Strike(29);
        Until(() => Take().Contains("narration 2"));
        Until(() => ActiveLevel == 1);
    }

    [Fact]
    public void BazarovIsProtectedFromHalfHealthUntilAPoem()
    {
        Load(1);
        Until(() => Take().Contains("menuNarration"));
        Choose(2, 1);
        Defend();
        Assert.Contains("poemUselessNarration", Take());
        // Three full hits take Bazarov from 50 to 20, half his health. From there an attack prints
        // protectedNarration until a poem is read.
        for (int hit = 0; hit < 3; hit++)
        {
            Strike(29);
            Defend();
        }
        Assert.Contains("Bazarov: hp: 20, damage: 10", Take());
        Choose(1, 1);
        Defend();
        Assert.Contains("protectedNarration", Take());
        Choose(2, 1);
        Defend();
        Assert.Contains("poetedNarration", Take());
        Strike(29);
        Defend();
        Strike(29);
        // The last hit switches to build index 2. Its health line is still read afterwards,
        // because Take returns everything printed since its last call.
        Until(() => ActiveLevel == 2);
        Assert.Contains("Bazarov: hp: 0, damage: 10", Take());
    }

    [Fact]
    public void BehemothIsGuardedByKorovjevAndHealsUntilAPoem()
    {
        Load(2);
        Press(KeyCode.Space);
        Choose(1, 1);
        Defend();
        Choose(1, 2);
        Defend();
        // The first two attacks make Korovjev teleport; a strike lands on Behemoth only after the
        // choices 1, 3 and 1, 2.
        Assert.Equal(2, Take().Split("korovjevTeleportNarration").Length - 1);
        Choose(1, 3);
        Defend();
        Assert.Contains("attackKorovjevNarration", Take());
        Choose(1, 2);
        Defend();
        Assert.Contains("behemothTailNarration", Take());
        Strike(29);
        Defend();
        var heard = Take();
        Assert.Contains("Behemoth: hp: 40, damage: 10", heard);
        Assert.Contains("korovjevWakeUpNarration", heard);
        Choose(1, 2);
        Defend();
        for (int hp = 30; hp >= 20; hp -= 10)
        {
            Assert.DoesNotContain("behemothStartHealingNarration", heard);
            Strike(29);
            Defend();
            Assert.Contains($"Behemoth: hp: {hp}, damage: 10", heard = Take());
        }
        Assert.Contains("behemothStartHealingNarration", heard);
        Choose(1, 2);
        Defend();
        Choose(1, 1);
        Defend();
        Assert.Contains("behemothHealingNarration", Take());
        Choose(2, 1);
        Defend();
        Assert.Contains("poemNarration", Take());
        Choose(1, 2);
        Defend();
        Strike(29);
        Defend();
        Strike(29);
        Until(() => Take().Contains("narration 2"));
        Assert.False(Defending);
    }

    [Fact]
    public void NarrationsPlayByTheirKind()
    {
        Load(2);
        Press(KeyCode.Space);
        Assert.Contains("menuNarration", Take());
        Press(KeyCode.Space);
        Assert.False(AudioSourceHelper.main.isPlaying);
        Choose(1, 1);
        Defend();
        Assert.Contains("korovjevTeleportNarration 1", Take());
        // On the second turn the menu narration is not repeated while the teleport line moves to
        // its second variant, and by the third turn it is no longer printed.
        Choose(1, 1);
        Defend();
        var heard = Take();
        Assert.DoesNotContain("menuNarration", heard);
        Assert.Contains("korovjevTeleportNarration 2", heard);
        Choose(1, 1);
        Defend();
        Assert.DoesNotContain("korovjevTeleportNarration", Take());
        Choose(2, 1);
        Defend();
        Assert.Matches("poemUselessNarration [12]", Take());
    }
}
