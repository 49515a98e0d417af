// Stand-in for the Unity engine: clips and sources that tell the console what they play.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        double end;
        double endBefore;
        int changed;

        /// <summary>
        /// A sound started in a frame counts as playing from the next frame on.
        /// </summary>
        public bool isPlaying => Time.now < (Time.frameCount > changed ? end : endBefore);

        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            var position = transform.position;
            Console.WriteLine("[sound] " + clip.name + (position == Vector3.zero ? "" : " at " + position));
            if (Time.frameCount > changed)
            {
                endBefore = end;
                changed = Time.frameCount;
            }
            end = Math.Max(end, Time.now + clip.length);
        }

        public void Stop()
        {
            end = 0;
            endBefore = 0;
        }
    }
}
