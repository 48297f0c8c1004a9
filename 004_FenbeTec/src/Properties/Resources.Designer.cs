namespace FenbeTec.Properties
{
    /// <summary>
    /// The program's sounds, embedded in the assembly.
    /// </summary>
    internal class Resources
    {
        internal static System.IO.Stream WUBeep => Sound("WUBeep");

        internal static System.IO.Stream WUPing => Sound("WUPing");

        internal static System.IO.Stream WUClick => Sound("WUClick");

        private static System.IO.Stream Sound(string name)
        {
            return typeof(Resources).Assembly.GetManifestResourceStream("FenbeTec.Resources." + name + ".wav");
        }
    }
}
