// Engine stand-in: the audio components and AudioClip; they keep their state and sound nothing.
namespace UnityEngine
{
    /// <summary>Plays its clip as state: from Play, time runs with the unscaled frames (times pitch) and a clip
    /// that does not loop ends when its time reaches the clip's length.</summary>
    public class AudioSource : Behaviour
    {
        float m_Volume = 1f, m_Pitch = 1f, startOffset, startedAt;
        bool playing;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;

        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }

        public float pitch
        {
            get { return m_Pitch; }
            set { float t = Elapsed; m_Pitch = value; startOffset = t; startedAt = Time.unscaledTime; }
        }

        float Length { get { return clip != null ? clip.length : 0f; } }

        float Elapsed { get { return playing ? startOffset + (Time.unscaledTime - startedAt) * m_Pitch : 0f; } }

        public bool isPlaying { get { return playing && (loop || Elapsed < Length); } }

        /// <summary>Seconds into the clip: 0 when not playing, wrapped by the length when looping.</summary>
        public float time
        {
            get
            {
                if (!isPlaying) return 0f;
                return loop && Length > 0f ? Elapsed % Length : Elapsed;
            }
            set { startOffset = value; startedAt = Time.unscaledTime; }
        }

        public void Play() { playing = true; startOffset = 0f; startedAt = Time.unscaledTime; }

        public void Stop() { playing = false; startOffset = 0f; }
    }

    public class AudioListener : Behaviour
    {
    }

    /// <summary>A blank clip: its name, and a length in seconds that an asset of its own may give (`{"type":
    /// "AudioClip", "length": 2.5}`); a clip named by a plain string in the data lasts one second.</summary>
    public class AudioClip : Object
    {
        public float length { get; private set; } = 1f;
    }
}
