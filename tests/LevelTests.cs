/*
 * Checks level flow, the menu, the level switch and the binaural beat by playing levels through
 * the Play helpers and reading the screen text, the main audio source and the console.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
    [Fact]
    public void SequenceRunsItsBlocksInOrder()
    {
        Load(0);
        Assert.Equal("narration 1", Levels.text.text);
        // The narration plays one frame after the load and Space stops it. DownArrow leaves the
        // first narration on screen, while UpArrow moves on to the menu.
        Frame();
        Assert.True(AudioSourceHelper.main.isPlaying);
        Press(KeyCode.Space);
        Assert.False(AudioSourceHelper.main.isPlaying);
        Press(KeyCode.DownArrow);
        Wait(2);
        Assert.Equal("narration 1", Levels.text.text);
        Press(KeyCode.UpArrow);
        Assert.StartsWith("menuNarration", Levels.text.text);

        Load(1);
        // The battle object exists only once the sound clip line is printed, and the menu
        // narration follows 0.9 to 1.1 s after it.
        Wait(0.5f);
        Assert.Null(Object.FindObjectOfType(typeof(BazarovBattle)));
        Until(() => Take().Contains("[sound] clip"));
        Assert.NotNull(Object.FindObjectOfType(typeof(BazarovBattle)));
        Wait(0.9f);
        Assert.DoesNotContain("menuNarration", Take());
        Wait(0.2f);
        Assert.Contains("menuNarration", Take());
    }

    [Fact]
    public void MenuTakesItsNumbersAndTheDefenceCostsHealth()
    {
        Load(1);
        Until(() => Take().Contains("menuNarration"));
        Choose(3);
        Choose(9);
        Wait(1);
        Assert.DoesNotContain("[sound]", Take());
        Choose(1);
        Assert.Contains("bazarovName", Take());

        Load(0);
        Press(KeyCode.Space);
        Press(KeyCode.UpArrow);
        Choose(4);
        Choose(1);
        Assert.Contains("attackFailNarration", Take());
        // One missed turn takes the player from 3 to 2. After the aid kit the line for 2 shows
        // again, so health rose before the two misses, and reaching 0 restarts level 0.
        Defend(1);
        Assert.Contains("Player: hp: 2, damage: 1", Take());
        Choose(3, 1);
        Defend(2);
        var heard = Take();
        Assert.Contains("aidKitName", heard);
        Assert.Contains("Player: hp: 2, damage: 1", heard);
        Assert.Contains("Player: hp: 1, damage: 1", heard);
        Choose(1);
        Defend(1);
        Assert.Contains("Player: hp: 0, damage: 1", Take());
        Frame();
        Assert.Equal(0, ActiveLevel);
        Assert.Equal("narration 1", Levels.text.text);
    }

    [Fact]
    public void LevelSwitchCheatLoadsTheLevelOfTheNumber()
    {
        Load(0);
        // Shift with a digit loads the build index one below it. Shift+9 and a digit without Shift
        // keep the same text object.
        Press(KeyCode.LeftShift, KeyCode.Alpha3);
        Assert.Equal(2, ActiveLevel);
        var screen = Levels.text;
        Press(KeyCode.LeftShift, KeyCode.Alpha9);
        Press(KeyCode.Alpha1);
        Assert.Same(screen, Levels.text);
    }

    [Fact]
    public void BinauralBeatPlaysTwoTonesAroundItsBaseFrequency()
    {
        Load(0);
        var samples = new List<float>();
        var beat = (BinauralBeat)Object.FindObjectOfType(typeof(BinauralBeat));
        Host.audioOutput += samples.AddRange;
        beat.enabled = true;
        Wait(2);
        Host.audioOutput -= samples.AddRange;

        Assert.Equal(2 * 48000 * 2, samples.Count);
        // Each cycle crosses zero twice, so about 16 and 24 changes in 2 s are 4 and 6 cycles a
        // second.
        Assert.InRange(SignChanges(samples, 0), 15, 17);
        Assert.InRange(SignChanges(samples, 1), 23, 25);
    }

    static int SignChanges(List<float> samples, int channel)
    {
        int changes = 0;
        // Samples of the two channels alternate, so each sample is compared with the one two
        // places back. Zero counts as positive.
        for (int i = channel + 2; i < samples.Count; i += 2)
        {
            if (samples[i] < 0 != samples[i - 2] < 0)
            {
                changes++;
            }
        }
        return changes;
    }
}
