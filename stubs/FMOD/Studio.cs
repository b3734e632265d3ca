// Stand-in for the FMOD audio engine: Studio event instances and buses. No sound is made; each start prints one line.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace FMOD.Studio
{
    public enum PLAYBACK_STATE { PLAYING, STOPPED }

    public enum STOP_MODE { }

    /// <summary>
    /// A handle to one playback. Copies share it; a default (never created) instance reports STOPPED.
    /// A started one plays for RuntimeManager.EventLength seconds of game time, then stops.
    /// </summary>
    public struct EventInstance
    {
        internal sealed class Playback
        {
            public string path;
            public ATTRIBUTES_3D attributes;
            public bool started;
            public float startTime, length;
            public Transform follow;

            public bool Playing => started && Time.time - startTime < length;
        }

        internal Playback playback;

        internal EventInstance(string path)
        {
            playback = new Playback { path = path };
            playback.attributes.forward.z = 1f;
            playback.attributes.up.y = 1f;
        }

        public RESULT start()
        {
            if (playback == null) return RESULT.ERR_INVALID_HANDLE;
            playback.started = true;
            playback.startTime = Time.time;
            playback.length = FMODUnity.RuntimeManager.EventLength;
            FMODUnity.RuntimeManager.Started.Add(playback.path);
            VECTOR p = playback.attributes.position;
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[audio] start {0} at ({1:F2}, {2:F2}, {3:F2})", playback.path, p.x, p.y, p.z));
            return RESULT.OK;
        }

        public RESULT set3DAttributes(ATTRIBUTES_3D attributes)
        {
            if (playback == null) return RESULT.ERR_INVALID_HANDLE;
            playback.attributes = attributes;
            return RESULT.OK;
        }

        public RESULT getPlaybackState(out PLAYBACK_STATE state)
        {
            state = PLAYBACK_STATE.STOPPED;
            if (playback == null) return RESULT.ERR_INVALID_HANDLE;
            if (playback.Playing) state = PLAYBACK_STATE.PLAYING;
            Follow();
            return RESULT.OK;
        }

        internal void Attach(Transform transform)
        {
            if (playback == null) return;
            playback.follow = transform;
            Follow();
        }

        /// <summary>While it plays, an attached instance moves with its transform.</summary>
        private void Follow()
        {
            if (playback.follow != null && playback.Playing) playback.attributes = FMODUnity.RuntimeUtils.To3DAttributes(playback.follow);
        }
    }

    /// <summary>A mixer bus, named by path; its volume is kept by RuntimeManager.</summary>
    public struct Bus
    {
        internal string path;

        internal Bus(string path) { this.path = path; }

        public RESULT setVolume(float volume)
        {
            if (path == null) return RESULT.ERR_INVALID_HANDLE;
            FMODUnity.RuntimeManager.BusVolumes[path] = volume;
            return RESULT.OK;
        }
    }
}
