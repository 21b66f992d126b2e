/*
 * Keeps sound effects by name and plays one on request, with IsPlaySounds acting as a global mute
 * shared through Current.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;

namespace MelraRel.Android.GameFramework
{
    /// <summary>Sound effects by name, played only while sounds are on.</summary>
    public class AudioManager
    {
        public static AudioManager Current { get; } = new AudioManager();

        private readonly Dictionary<string, SoundEffect> soundEffects = new Dictionary<string, SoundEffect>();

        public bool IsPlaySounds { get; set; } = true;

        /// <summary>
        /// Adding under an existing name replaces the earlier effect.
        /// </summary>
        public void AddSoundEffect(string name, SoundEffect soundEffect) => soundEffects[name] = soundEffect;

        public void PlaySoundEffect(string name)
        {
            // An unknown name or muted sound does nothing; it doesn't throw.
            if (IsPlaySounds && soundEffects.TryGetValue(name, out var soundEffect))
                soundEffect.Play();
        }
    }
}
