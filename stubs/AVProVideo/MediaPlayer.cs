// Stand-in for the AVPro Video plug-in (RenderHeads.Media.AVProVideo): MediaPlayer plays a real file on a
// clock (see stubs/MediaFile); ApplyToMaterial and DisplayUGUI only keep whether they show a playing video.
using System.Collections.Generic;
using MediaStandIn;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace RenderHeads.Media.AVProVideo
{
    public interface IMediaControl
    {
        void SetVolume(float volume);
        void SetLooping(bool looping);
        void SetPlaybackRate(float rate);
        bool IsPlaying();
        bool IsFinished();
        void Play();
        void Pause();
        void Stop();
        void Rewind();
        void Seek(float timeMs);
        float GetCurrentTimeMs();
        void CloseVideo();
    }

    public interface IMediaInfo
    {
        float GetDurationMs();
        int GetVideoWidth();
        int GetVideoHeight();
    }

    public class MediaPlayer : MonoBehaviour
    {
        public enum FileLocation { AbsolutePathOrURL }

        public string m_VideoPath;
        public bool m_Loop;
        public float m_PlaybackRate = 1f;

        Player player;
        readonly List<UnityAction> pausedEvents = new List<UnityAction>();
        readonly List<UnityAction> stopEvents = new List<UnityAction>();

        public IMediaControl Control { get { return player; } }
        public IMediaInfo Info { get { return player; } }

        void Awake() { player = new Player(); }

        void Update() { player.Tick(Time.deltaTime); }

        /// <summary>
        /// location is ignored and path is opened exactly as given, unlike AVPro Video, where the
        /// location decides how the path is resolved.
        /// </summary>
        public bool OpenVideoFromFile(FileLocation location, string path, bool autoPlay = true)
        {
            m_VideoPath = path;
            if (!player.Open(path)) return false;
            player.loop = m_Loop;
            player.rate = m_PlaybackRate;
            player.playing = autoPlay;
            return true;
        }

        public void Pause()
        {
            player.Pause();
            foreach (UnityAction action in pausedEvents.ToArray()) action();
        }

        public void Stop()
        {
            player.Stop();
            foreach (UnityAction action in stopEvents.ToArray()) action();
        }

        public void AddPausedEvent(UnityAction action) { pausedEvents.Add(action); }
        public void AddStopEvent(UnityAction action) { stopEvents.Add(action); }

        public class Player : MediaClock, IMediaControl, IMediaInfo
        {
            public float volume = 1f;
            public void SetVolume(float v) { volume = v; }
            public void SetLooping(bool looping) { loop = looping; }
            public void SetPlaybackRate(float r) { rate = r; }
            public bool IsPlaying() { return playing; }
            public bool IsFinished() { return path != null && !loop && positionMs >= lengthMs; }
            public void Play() { if (path != null) playing = true; }
            public void Pause() { playing = false; }
            public void Stop() { playing = false; }
            public void Rewind() { positionMs = 0; }
            public void Seek(float timeMs) { base.Seek(timeMs); }
            public float GetCurrentTimeMs() { return (float)positionMs; }
            public void CloseVideo() { Close(); }
            public float GetDurationMs() { return (float)lengthMs; }
            public int GetVideoWidth() { return width; }
            public int GetVideoHeight() { return height; }
        }
    }

    public class ApplyToMaterial : MonoBehaviour
    {
        public bool isPlay;
        public void SetIsPlay(bool isPlay) { this.isPlay = isPlay; }
    }

    public class DisplayUGUI : Graphic
    {
        public bool isPlay;
        public void SetIsPlay(bool isPlay) { this.isPlay = isPlay; }
    }
}
