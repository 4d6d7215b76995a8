// Stand-in for XNA Framework 2.0: XACT audio that opens its files and plays nothing.
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.Content;

namespace Microsoft.Xna.Framework.Audio
{
    public class AudioEngine
    {
        readonly Dictionary<string, AudioCategory> categories = new Dictionary<string, AudioCategory>();

        // The files are relative to the program's folder; a missing one throws.
        internal static void Open(string file) => File.OpenRead(ContentManager.FullPath(file)).Dispose();

        public AudioEngine(string settingsFile) => Open(settingsFile);

        public void Update() { }

        public AudioCategory GetCategory(string name)
        {
            if (!categories.TryGetValue(name, out AudioCategory category)) categories[name] = category = new AudioCategory();
            return category;
        }
    }

    public class AudioCategory
    {
        internal float Volume { get; private set; } = 1f;

        public void SetVolume(float volume) => Volume = volume;
    }

    public class SoundBank
    {
        internal List<string> PlayedCues = new List<string>();

        public SoundBank(AudioEngine audioEngine, string filename) => AudioEngine.Open(filename);

        /// <summary>
        /// This only records the cue name; XNA's PlayCue plays the cue, while here no sound is
        /// made.
        /// </summary>
        public void PlayCue(string name) => PlayedCues.Add(name);
    }

    public class WaveBank
    {
        public WaveBank(AudioEngine audioEngine, string nonStreamingWaveBankFilename) => AudioEngine.Open(nonStreamingWaveBankFilename);
    }
}
