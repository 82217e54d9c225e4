// Stand-in for the Universal Media Player plug-in (UMP): plays a real file on a clock (see stubs/MediaFile).
// Play starts on the next frame; its events are raised on the next frame, and only when the state really changes.
using System;
using System.Collections.Generic;
using MediaStandIn;
using UnityEngine;
using UnityEngine.Events;

namespace UMP
{
    public enum PlayerState { Empty, Opening, Playing, Paused, Stopped, EndReached, EncounteredError }

    /// <summary>The native player behind UniversalMediaPlayer; the scripts read its State.</summary>
    public class UmpPlayer
    {
        public PlayerState State { get; internal set; }
    }

    public class UniversalMediaPlayer : MonoBehaviour
    {
        public static Texture videoTexture;

        public UmpPlayer _mediaPlayer = new UmpPlayer();
        public bool isReadyPlay;

        readonly MediaClock clock = new MediaClock();
        readonly Dictionary<PlayerState, List<UnityAction>> events = new Dictionary<PlayerState, List<UnityAction>>();
        readonly List<PlayerState> raised = new List<PlayerState>();

        public string Path { get; set; }
        public bool Loop { get { return clock.loop; } set { clock.loop = value; } }
        public float Volume { get; set; } = 100f;
        public float PlayRate { get { return clock.rate; } set { clock.rate = value; } }
        public bool IsPlaying { get { return _mediaPlayer.State == PlayerState.Playing; } }
        public bool IsReady { get { return clock.path != null; } }
        public long Length { get { return (long)clock.lengthMs; } }
        public int VideoWidth { get { return clock.width; } }
        public int VideoHeight { get { return clock.height; } }

        /// <summary>0..1 of the length; 0 before the file is parsed.</summary>
        public float Position
        {
            get { return clock.lengthMs > 0 ? (float)(clock.positionMs / clock.lengthMs) : 0f; }
            set { clock.Seek(Math.Max(0f, Math.Min(1f, value)) * clock.lengthMs); }
        }

        public void Play() { isReadyPlay = true; }

        public void Pause()
        {
            isReadyPlay = false;
            if (IsPlaying) SetState(PlayerState.Paused);
        }

        public void Stop()
        {
            isReadyPlay = false;
            clock.positionMs = 0;
            if (IsPlaying || _mediaPlayer.State == PlayerState.Paused) SetState(PlayerState.Stopped);
        }

        void SetState(PlayerState state)
        {
            _mediaPlayer.State = state;
            clock.playing = state == PlayerState.Playing;
            raised.Add(state);
        }

        void Update()
        {
            foreach (PlayerState state in raised.ToArray()) Raise(state);
            raised.Clear();
            if (isReadyPlay)
            {
                isReadyPlay = false;
                if (clock.path != Path && !clock.Open(Path))
                {
                    _mediaPlayer.State = PlayerState.EncounteredError;
                    Raise(PlayerState.EncounteredError);
                    return;
                }
                // A blank texture the size of the file is made each time playback starts, and
                // nothing is drawn into it, unlike UMP, which renders the video's frames into its
                // texture.
                videoTexture = new Texture2D(clock.width, clock.height);
                SetState(PlayerState.Playing);
            }
            if (clock.Tick(Time.deltaTime))
            {
                Raise(PlayerState.EndReached);
                if (!Loop)
                {
                    clock.positionMs = 0;
                    SetState(PlayerState.Stopped);
                }
            }
        }

        void Raise(PlayerState state)
        {
            if (events.TryGetValue(state, out List<UnityAction> list))
                foreach (UnityAction action in list.ToArray()) action();
        }

        void Add(PlayerState state, UnityAction action)
        {
            if (!events.ContainsKey(state)) events[state] = new List<UnityAction>();
            events[state].Add(action);
        }

        public void AddPlayingEvent(UnityAction action) { Add(PlayerState.Playing, action); }
        public void AddPausedEvent(UnityAction action) { Add(PlayerState.Paused, action); }
        public void AddStoppedEvent(UnityAction action) { Add(PlayerState.Stopped, action); }
        public void AddEndReachedEvent(UnityAction action) { Add(PlayerState.EndReached, action); }
        public void RemoveEndReachedEvent(UnityAction action) { if (events.TryGetValue(PlayerState.EndReached, out List<UnityAction> list)) list.Remove(action); }
        public void AddEncounteredErrorEvent(UnityAction action) { Add(PlayerState.EncounteredError, action); }
    }
}
