using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the levels as the example builds them, one frame of 1/60 s at a time, and reads what the
/// console and the screen show.
/// </summary>
public abstract class Play : IDisposable
{
    static Play()
    {
        Levels.Register();
    }

    readonly TextWriter original = Console.Out;
    readonly StringWriter console = new StringWriter();
    int taken;

    protected Play()
    {
        Console.SetOut(console);
    }

    public void Dispose()
    {
        Console.SetOut(original);
    }

    /// <summary>
    /// What the console printed since the last call.
    /// </summary>
    protected string Take()
    {
        var text = console.ToString().Substring(taken);
        taken += text.Length;
        return text;
    }

    protected static Direction Shown => (Direction)(Array.FindIndex(Levels.arrows, a => a.gameObject.activeSelf) + 1);
    protected static Direction Asked => Levels.arrows.Any(a => a.gameObject.activeSelf && a.color.Equals(Color.red)) ? Shown.Opposite() : Shown;
    protected static bool Defending => UnityEngine.Object.FindObjectOfType(typeof(BattleDefence)) != null;
    protected static int ActiveLevel => SceneManager.GetActiveScene().buildIndex;

    protected static void Frame(params KeyCode[] keys)
    {
        Host.Frame(Program.frameTime, keys);
    }

    protected static void Load(int level)
    {
        SceneManager.LoadScene(level);
        Frame();
        Frame();
    }

    protected static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Program.frameTime); i++)
        {
            Frame();
        }
    }

    protected static void Press(params KeyCode[] keys)
    {
        Frame(keys);
        Frame();
    }

    protected static void Until(Func<bool> condition, Func<KeyCode[]> keys = null)
    {
        for (int frame = 0; !condition(); frame++)
        {
            Assert.True(frame < 3600, "a minute of game time passed");
            Frame(keys == null ? new KeyCode[0] : keys());
        }
    }

    /// <summary>
    /// Presses each number once the narrator is silent for two frames, as the menu then waits for
    /// it; a narration that follows another counts as playing only from the frame after its start.
    /// </summary>
    protected static void Choose(params int[] numbers)
    {
        foreach (var number in numbers)
        {
            var silent = 0;
            Until(() => (silent = AudioSourceHelper.main.isPlaying ? 0 : silent + 1) > 1);
            Press(KeyCode.Alpha0 + number);
        }
    }

    /// <summary>
    /// Attacks the first target; Space lands on the attack curve at (frames + 1) / 60 s after it was
    /// chosen.
    /// </summary>
    protected static void Strike(int frames)
    {
        Choose(1, 1);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType(typeof(BattleAttack)));
        for (int i = 0; i < frames; i++)
        {
            Frame();
        }
        Press(KeyCode.Space);
    }

    protected static KeyCode[] Keys(Direction direction)
    {
        var vector = direction.GetVector(1);
        var keys = new[]
        {
            vector.x > 0.1f ? KeyCode.RightArrow : vector.x < -0.1f ? KeyCode.LeftArrow : KeyCode.None,
            vector.z > 0.1f ? KeyCode.UpArrow : vector.z < -0.1f ? KeyCode.DownArrow : KeyCode.None
        };
        return keys.Where(k => k != KeyCode.None).ToArray();
    }

    /// <summary>
    /// Leaves the first turns of the coming defence unanswered and answers the rest as the arrows
    /// ask.
    /// </summary>
    protected static void Defend(int miss = 0)
    {
        Until(() => Defending);
        for (int i = 0; i < miss; i++)
        {
            Until(() => Shown != Direction.NONE);
            Until(() => Shown == Direction.NONE);
        }
        Until(() => !Defending, () => Shown == Direction.NONE ? new KeyCode[0] : Keys(Asked));
    }
}
