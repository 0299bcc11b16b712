// Stand-in for the Unity engine: audio sources and clips. Nothing is heard: each play, pause and
// stop is printed as a [sound] line.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        /// <summary>For the host: a blank clip.</summary>
        public AudioClip(string name) { this.name = name; }
    }

    public sealed class AudioListener
    {
        static float globalVolume = 1f;

        /// <summary>The volume of all sound: 0 mutes the game.</summary>
        public static float volume
        {
            get { return globalVolume; }
            set
            {
                if (globalVolume != value) Host.Print("[sound] volume " + value);
                globalVolume = value;
            }
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        /// <summary>Whether it plays: from Play until Pause or Stop.</summary>
        public bool isPlaying { get; private set; }

        /// <summary>Without a clip nothing plays.</summary>
        public void Play()
        {
            if (clip == null) return;
            Note("play");
            isPlaying = true;
        }

        public void Pause() { Note("pause"); isPlaying = false; }
        public void Stop() { Note("stop"); isPlaying = false; }

        internal void Wake()
        {
            if (playOnAwake && clip != null) Play();
        }

        void Note(string what)
        {
            Host.Print("[sound] " + what + " " + (clip == null ? "(no clip)" : clip.name) + (loop ? " (loop)" : string.Empty) + " on " + name
                + (AudioListener.volume == 0 ? " (muted)" : string.Empty));
        }
    }
}
