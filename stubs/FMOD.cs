// Stand-in for the FMOD Studio sound engine: an event instance plays nothing and keeps its state.
using UnityEngine;

namespace FMOD.Studio
{
    public enum PLAYBACK_STATE { PLAYING, SUSTAINING, STOPPED, STARTING, STOPPING }

    public class EventInstance
    {
        readonly string path;
        PLAYBACK_STATE state = PLAYBACK_STATE.STOPPED;

        public EventInstance(string path) { this.path = path; }

        public void getPlaybackState(out PLAYBACK_STATE state) { state = this.state; }

        public void start()
        {
            state = PLAYBACK_STATE.PLAYING;
            Debug.Log("FMOD play " + path);
        }

        public void stop()
        {
            state = PLAYBACK_STATE.STOPPED;
            Debug.Log("FMOD stop " + path);
        }

        public void release() { }
    }
}
