// Stand-in for UnityEngine.Video: VideoClip (length and frame count read from the MP4 header) and
// VideoPlayer, which plays silently on game time and shows nothing.
using System;
using System.Text;

namespace UnityEngine.Video
{
    public enum VideoAudioOutputMode { None, AudioSource, Direct, APIOnly }

    public class VideoClip : Object
    {
        public double length { get; private set; }
        public ulong frameCount { get; private set; }

        // mvhd holds the duration over its timescale; the first stsz counts the video track's frames.
        internal static VideoClip FromMp4(byte[] data, string name)
        {
            var clip = new VideoClip { name = name };
            var text = Encoding.ASCII.GetString(data);
            int mvhd = text.IndexOf("mvhd", StringComparison.Ordinal), stsz = text.IndexOf("stsz", StringComparison.Ordinal);
            if (mvhd > 0 && data[mvhd + 4] == 0)
                clip.length = (double)(uint)Resources.BigEndian(data, mvhd + 20) / Resources.BigEndian(data, mvhd + 16);
            if (stsz > 0) clip.frameCount = (uint)Resources.BigEndian(data, stsz + 12);
            return clip;
        }
    }

    public class VideoPlayer : Component
    {
        readonly PlayClock clock = new PlayClock();
        VideoClip current;
        Texture frameTexture;

        public VideoClip clip { get => current; set { current = value; isPrepared = false; clock.Stop(); } }
        public bool isLooping { get; set; }
        public VideoAudioOutputMode audioOutputMode { get; set; }
        public bool isPrepared { get; private set; }
        public Texture texture => isPrepared ? frameTexture : null;
        public bool isPlaying => clock.Playing(length, isLooping);
        public ulong frameCount => current?.frameCount ?? 0;

        float length => (float)(current?.length ?? 0);
        float frameRate => length > 0 ? frameCount / length : 0;

        public long frame
        {
            get => (long)(clock.Time(length, isLooping) * frameRate);
            set => clock.Seek(frameRate > 0 ? value / frameRate : 0);
        }

        /// <summary>
        /// Prepare finishes at once in this stub, setting isPrepared and a 1x1 placeholder texture,
        /// unlike Unity, where preparation runs asynchronously and raises prepareCompleted when
        /// done.
        /// </summary>
        public void Prepare()
        {
            isPrepared = current != null;
            frameTexture = isPrepared ? new Texture(1, 1) { name = current.name } : null;
        }

        public void Play()
        {
            if (!isPrepared) Prepare();
            if (isPrepared && !isPlaying) clock.Play();
        }

        public void Pause() => clock.Pause(clock.Time(length, isLooping));
        public void Stop() => clock.Stop();
        /// <summary>
        /// This stub ignores both arguments, unlike Unity, which sends the given audio track to the
        /// AudioSource.
        /// </summary>
        public void SetTargetAudioSource(ushort trackIndex, AudioSource source) { }
    }
}
