using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Does the engine's part: loads the first level and turns each line of input into frames of 1/60 s.
/// </summary>
public static class Program
{
    public const float frameTime = 1f / 60;

    public static void Main(string[] args)
    {
        var wav = args.Length == 2 && args[0] == "--wav" ? new BinaryWriter(File.Create(args[1])) : null;
        if (wav != null)
        {
            wav.Write(new byte[44]);
            Host.audioOutput += data => Array.ForEach(data, s => wav.Write((short)(Math.Clamp(s, -1f, 1f) * short.MaxValue)));
        }

        Levels.Register();
        SceneManager.LoadScene(0);
        Host.Frame(frameTime);

        var screen = "";
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line.Trim());
            var shown = Levels.Screen();
            if (shown != screen)
            {
                Console.WriteLine(screen = shown);
            }
        }

        if (wav != null)
        {
            WriteWavHeader(wav);
        }
    }

    /// <summary>
    /// "wait SECONDS" runs that much time with no key held; any other line holds the keys it names,
    /// joined by +, for one frame and releases them for one frame.
    /// </summary>
    static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
        {
            for (int i = 0; i < Math.Round(seconds / frameTime); i++)
            {
                Host.Frame(frameTime);
            }
            return;
        }
        var keys = line.Split('+').Select(Key).ToArray();
        if (keys.Contains(KeyCode.None))
        {
            Console.WriteLine("cannot read: " + line);
            return;
        }
        Host.Frame(frameTime, keys);
        Host.Frame(frameTime);
    }

    /// <summary>
    /// A KeyCode name, case ignored; a digit stands for its Alpha key.
    /// </summary>
    static KeyCode Key(string name)
    {
        name = name.Trim();
        if (name.Length == 1 && char.IsDigit(name[0]))
        {
            name = "Alpha" + name;
        }
        return name.Length > 0 && !char.IsDigit(name[0]) && Enum.TryParse(name, true, out KeyCode key) ? key : KeyCode.None;
    }

    static void WriteWavHeader(BinaryWriter wav)
    {
        var dataSize = (int)wav.BaseStream.Length - 44;
        wav.Seek(0, SeekOrigin.Begin);
        wav.Write("RIFF"u8);
        wav.Write(36 + dataSize);
        wav.Write("WAVEfmt "u8);
        wav.Write(16);
        wav.Write((short)1);
        wav.Write((short)2);
        wav.Write(Host.outputSampleRate);
        wav.Write(Host.outputSampleRate * 4);
        wav.Write((short)4);
        wav.Write((short)16);
        wav.Write("data"u8);
        wav.Write(dataSize);
        wav.Dispose();
    }
}
