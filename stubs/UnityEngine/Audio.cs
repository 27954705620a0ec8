// Stands in for the Unity engine: audio sources and the listener. Play prints a line on standard
// output naming the source's object, as the sound device's stand-in.
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public bool playOnAwake, mute;
        public bool isPlaying { get; private set; }

        void Awake()
        {
            if (playOnAwake)
            {
                Play();
            }
        }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("♪ " + gameObject.name);
        }

        public void Stop() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }
}
