using PelneTix.RalviLio.Core.Facades;

namespace FenbeTec
{
    public class ScanHelper
    {
        /// <summary>
        /// Each call makes a new player and plays asynchronously, so quick scans can overlap
        /// sounds.
        /// </summary>
        public static void MakeErrorSound()
        {
            System.Media.SoundPlayer soundPlayer = new System.Media.SoundPlayer(FenbeTec.Properties.Resources.WUBeep);
            soundPlayer.Play();
        }

        public static void MakeSuccessSound()
        {
            System.Media.SoundPlayer soundPlayer = new System.Media.SoundPlayer(FenbeTec.Properties.Resources.WUPing);
            soundPlayer.Play();
        }

        public static void MakeClickSound()
        {
            System.Media.SoundPlayer soundPlayer = new System.Media.SoundPlayer(FenbeTec.Properties.Resources.WUClick);
            soundPlayer.Play();
        }
    }
}
