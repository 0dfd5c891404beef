// Stand-in for Unity's assets and their loading: Resources (files under Assets/Resources, and the
// prefabs that the host registers), TextAsset, Texture2D, Sprite, AudioClip, AudioSource (silent, on
// game time), WWW (a real HTTP GET) and the yield instructions of coroutines.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using UnityEngine.Video;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type type)
        {
            if (prefabs.TryGetValue(path, out var prefab)) return type.IsInstanceOfType(prefab) ? prefab : null;
            var name = Path.GetFileName(path);
            return Files(Path.GetDirectoryName(path)).Where(f => Path.GetFileNameWithoutExtension(f) == name)
                .Select(f => Read(f, type)).FirstOrDefault(type.IsInstanceOfType);
        }

        public static T[] LoadAll<T>(string path) where T : Object => Files(path).Select(f => Read(f, typeof(T))).OfType<T>().ToArray();

        /// <summary>
        /// Does nothing here, and neither does UnloadUnusedAssets below; Unity frees the asset's
        /// memory, and its UnloadUnusedAssets returns an AsyncOperation rather than void.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
        public static void UnloadUnusedAssets() { }

        static IEnumerable<string> Files(string folder)
        {
            var dir = Path.Combine(Application.dataPath, "Resources", folder ?? "");
            return Directory.Exists(dir) ? Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal) : Enumerable.Empty<string>();
        }

        static Object Read(string file, Type type)
        {
            var name = Path.GetFileNameWithoutExtension(file);
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".xml":
                case ".txt":
                    return new TextAsset(File.ReadAllText(file)) { name = name };
                case ".png":
                    var header = File.ReadAllBytes(file);
                    // Only the width and height are read, as big-endian ints at bytes 16 and 20 of
                    // the PNG's IHDR header; unlike Unity, no pixels are decoded.
                    var texture = new Texture2D(BigEndian(header, 16), BigEndian(header, 20)) { name = name };
                    return type == typeof(Sprite) ? new Sprite(texture) { name = name } : texture;
                case ".wav":
                    var clip = AudioClip.FromWav(File.ReadAllBytes(file));
                    clip.name = name;
                    return clip;
                case ".mp4":
                    return VideoClip.FromMp4(File.ReadAllBytes(file), name);
                default:
                    return null;
            }
        }

        internal static int BigEndian(byte[] data, int at) => data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3];
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) => this.text = text;
        public string text { get; }
    }

    public class Texture : Object
    {
        public Texture(int width, int height) { this.width = width; this.height = height; }
        public int width { get; }
        public int height { get; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) : base(width, height) { }
    }

    public class Sprite : Object
    {
        public Sprite(Texture2D texture) => this.texture = texture;
        public Texture2D texture { get; }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public bool isReadyToPlay { get; private set; }
        /// <summary>
        /// Returns true without releasing anything, unlike Unity, which unloads the clip's audio
        /// data.
        /// </summary>
        public bool UnloadAudioData() => true;

        // Reads the length from the WAV header: the data chunk's size over the byte rate.
        internal static AudioClip FromWav(byte[] data)
        {
            var clip = new AudioClip();
            if (data.Length < 12 || Encoding.ASCII.GetString(data, 0, 4) != "RIFF") return clip;
            int byteRate = 0;
            for (int at = 12; at + 8 <= data.Length; at += 8 + BitConverter.ToInt32(data, at + 4))
            {
                var chunk = Encoding.ASCII.GetString(data, at, 4);
                if (chunk == "fmt ") byteRate = BitConverter.ToInt32(data, at + 16);
                if (chunk == "data" && byteRate > 0)
                {
                    clip.length = (float)BitConverter.ToInt32(data, at + 4) / byteRate;
                    clip.isReadyToPlay = true;
                    break;
                }
            }
            return clip;
        }
    }

    // Playback on game time: what a playing source is at, and when it ends.
    internal class PlayClock
    {
        bool playing;
        float offset, started;

        public bool Playing(float length, bool loop)
        {
            if (playing && offset + Player.time - started >= length)
            {
                if (loop && length > 0) { offset = (offset + Player.time - started) % length; started = Player.time; }
                else { playing = false; offset = 0; }
            }
            return playing;
        }

        public float Time(float length, bool loop) => Playing(length, loop) ? offset + Player.time - started : offset;
        public void Seek(float seconds) { offset = seconds; started = Player.time; }
        public void Play() { started = Player.time; playing = true; }
        public void Pause(float at) { offset = at; playing = false; }
        public void Stop() { offset = 0; playing = false; }
    }

    public class AudioSource : Component
    {
        readonly PlayClock clock = new PlayClock();
        public AudioClip clip;
        public bool playOnAwake;

        float length => clip != null && clip.isReadyToPlay ? clip.length : 0;
        public bool isPlaying => clock.Playing(length, false);
        public float time { get => clock.Time(length, false); set => clock.Seek(value); }

        public void Play()
        {
            if (length <= 0) return;
            if (isPlaying) clock.Seek(0);
            clock.Play();
        }

        public void Stop() => clock.Stop();
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly Task<(byte[] bytes, string error)> download;

        public WWW(string url)
        {
            download = Task.Run(async () =>
            {
                try
                {
                    using var client = new HttpClient();
                    using var answer = await client.GetAsync(url);
                    var bytes = await answer.Content.ReadAsByteArrayAsync();
                    return (bytes, answer.IsSuccessStatusCode ? null : $"{(int)answer.StatusCode} {answer.ReasonPhrase}");
                }
                catch (Exception e)
                {
                    return (Array.Empty<byte>(), e.Message);
                }
            });
        }

        public bool isDone => download.IsCompleted;
        internal void Wait() => download.Wait();
        public override bool keepWaiting => !isDone;
        public string text => Encoding.UTF8.GetString(download.Result.bytes);
        public string error => download.Result.error;
        public AudioClip GetAudioClip() => AudioClip.FromWav(download.Result.bytes);
        /// <summary>
        /// Empty here, so the download keeps running; Unity's Dispose aborts the request and frees
        /// its resources.
        /// </summary>
        public void Dispose() { }
    }
}

namespace UnityEngine.Networking
{
    // Unity's networking namespace; the scripts import it and use WWW from UnityEngine.
    internal static class NetworkingNamespace { }
}
