// Stand-in for the Unity engine: the player loop that runs frames, coroutines, input, time and the audio output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// What the engine does for the program that hosts it: one frame at a time, with the keys held
    /// in it.
    /// </summary>
    public static class Host
    {
        public const int outputSampleRate = 48000;

        class Routine
        {
            public MonoBehaviour owner;
            public Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public int frame;
            public bool done;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool building;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Receives each frame's summed stereo samples of every OnAudioFilterRead.
        /// </summary>
        public static event Action<float[]> audioOutput;

        public static void Frame(float deltaTime, params KeyCode[] keys)
        {
            Time.frameCount++;
            Time.deltaTime = deltaTime;
            Time.now += deltaTime;
            Input.Hold(keys);

            var behaviours = Behaviours();
            foreach (var behaviour in behaviours.Where(b => b.Running))
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
                if (behaviour.Running)
                {
                    Call(behaviour, "Update");
                }
            }

            foreach (var routine in routines.ToList())
            {
                if (!routine.done && routine.frame < Time.frameCount)
                {
                    Advance(routine);
                }
            }
            routines.RemoveAll(r => r.done);

            var samples = (int)Math.Round(deltaTime * outputSampleRate) * 2;
            var output = new float[samples];
            foreach (var behaviour in behaviours.Where(b => b.Running && Method(b.GetType(), "OnAudioFilterRead") != null))
            {
                var data = new float[samples];
                Call(behaviour, "OnAudioFilterRead", data, 2);
                for (int i = 0; i < samples; i++)
                {
                    output[i] += data[i];
                }
            }
            audioOutput?.Invoke(output);

            SceneManager.LoadPending();
        }

        static List<Behaviour> Behaviours()
        {
            return objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<Behaviour>().ToList();
        }

        internal static void Build(Action build)
        {
            objects.ForEach(o => o.Destroy());
            objects.Clear();
            routines.ForEach(r => r.done = true);
            routines.Clear();

            building = true;
            build();
            building = false;
            foreach (var component in objects.Where(o => o.activeSelf).SelectMany(o => o.components).ToList())
            {
                component.Wake();
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator enumerator)
        {
            var routine = new Routine { owner = owner };
            routine.stack.Push(enumerator);
            routines.Add(routine);
            Advance(routine);
        }

        internal static void StopCoroutines(Component owner)
        {
            routines.Where(r => r.owner == owner).ToList().ForEach(r => r.done = true);
        }

        /// <summary>
        /// Runs to the next yield; a yielded IEnumerator runs nested at once, and the one that
        /// yielded it goes on as soon as it ends.
        /// </summary>
        static void Advance(Routine routine)
        {
            while (!routine.done)
            {
                var top = routine.stack.Peek();
                if (!top.MoveNext())
                {
                    routine.stack.Pop();
                    routine.done |= routine.stack.Count == 0;
                }
                else if (top.Current is IEnumerator nested)
                {
                    routine.stack.Push(nested);
                }
                else
                {
                    routine.frame = Time.frameCount;
                    return;
                }
            }
        }

        static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var method))
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (var t = type; method == null && t != null; t = t.BaseType)
                {
                    method = t.GetMethod(name, flags);
                }
                methods[(type, name)] = method;
            }
            return method;
        }

        internal static void Call(object target, string name, params object[] args)
        {
            Method(target.GetType(), name)?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public static class Time
    {
        internal static double now;

        public static float deltaTime { get; internal set; }

        public static int frameCount { get; internal set; }
    }

    public enum KeyCode
    {
        None, Space, LeftShift, UpArrow, DownArrow, RightArrow, LeftArrow, A, D, S, W,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9
    }

    public static class Input
    {
        static readonly Dictionary<string, KeyCode[]> axes = new Dictionary<string, KeyCode[]>
        {
            ["Horizontal"] = new[] { KeyCode.RightArrow, KeyCode.D, KeyCode.LeftArrow, KeyCode.A },
            ["Vertical"] = new[] { KeyCode.UpArrow, KeyCode.W, KeyCode.DownArrow, KeyCode.S }
        };
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> before = new HashSet<KeyCode>();

        internal static void Hold(KeyCode[] keys)
        {
            before = held;
            held = new HashSet<KeyCode>(keys);
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return held.Contains(key) && !before.Contains(key);
        }

        public static float GetAxisRaw(string axisName)
        {
            var keys = axes[axisName];
            return (GetKey(keys[0]) || GetKey(keys[1]) ? 1 : 0) - (GetKey(keys[2]) || GetKey(keys[3]) ? 1 : 0);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return axes[buttonName].Any(GetKeyDown);
        }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current => null;

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    public class WaitForSeconds : CustomYieldInstruction
    {
        readonly double end;

        public WaitForSeconds(float seconds)
        {
            end = Time.now + seconds;
        }

        public override bool keepWaiting => Time.now < end;
    }
}
