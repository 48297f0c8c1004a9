using PelneTix.RalviLio.Core.Facades;
using System;
using System.IO;

namespace FenbeTec
{
    public class ScanHelper
    {
        /// <summary>
        /// False on a Unix machine with no sound card: there Mono's player never finishes a sound
        /// and keeps its thread busy, so no sound is played and scanning goes on.
        /// </summary>
        private static readonly bool HasSoundDevice = Environment.OSVersion.Platform != PlatformID.Unix || File.Exists("/proc/asound/cards") && !File.ReadAllText("/proc/asound/cards").Contains("no soundcards");

        /// <summary>
        /// Each call makes a new player and plays asynchronously, so quick scans can overlap
        /// sounds.
        /// </summary>
        public static void MakeErrorSound()
        {
            if (!HasSoundDevice)
            {
                return;
            }
            System.Media.SoundPlayer soundPlayer = new System.Media.SoundPlayer(FenbeTec.Properties.Resources.WUBeep);
            soundPlayer.Play();
        }

        public static void MakeSuccessSound()
        {
            if (!HasSoundDevice)
            {
                return;
            }
            System.Media.SoundPlayer soundPlayer = new System.Media.SoundPlayer(FenbeTec.Properties.Resources.WUPing);
            soundPlayer.Play();
        }

        public static void MakeClickSound()
        {
            if (!HasSoundDevice)
            {
                return;
            }
            System.Media.SoundPlayer soundPlayer = new System.Media.SoundPlayer(FenbeTec.Properties.Resources.WUClick);
            soundPlayer.Play();
        }
    }
}
