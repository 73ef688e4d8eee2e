// Engine stand-in: the audio components and AudioClip; they keep their state and sound nothing.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
    }

    public class AudioListener : Behaviour
    {
    }

    public class AudioClip : Object
    {
    }
}
