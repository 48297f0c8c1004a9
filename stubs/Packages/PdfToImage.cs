// Stands in for the PdfToImage package (a Ghostscript wrapper), which no registry serves: only the
// members the desk program calls. It hands the conversion to Ghostscript's gs program (Debian
// package ghostscript).
using System.Diagnostics;

namespace PdfToImage
{
    /// <summary>
    /// Turns the pages of a PDF file into image files through Ghostscript.
    /// </summary>
    public class PDFConvert
    {
        /// <summary>
        /// Ghostscript's output device, for example png16m.
        /// </summary>
        public string OutputFormat { get; set; }

        public int ResolutionX { get; set; }

        public int ResolutionY { get; set; }

        /// <summary>
        /// Writes the pages of inputFile to outputFile, where %d stands for the page number from 1.
        /// True when Ghostscript succeeded.
        /// </summary>
        public bool Convert(string inputFile, string outputFile)
        {
            var info = new ProcessStartInfo("gs") { UseShellExecute = false };
            info.Arguments = "-dSAFER -dBATCH -dNOPAUSE -q -sDEVICE=" + OutputFormat + " -r" + ResolutionX + "x" + ResolutionY
                + " \"-sOutputFile=" + outputFile + "\" \"" + inputFile + "\"";
            using (var gs = Process.Start(info))
            {
                gs.WaitForExit();
                return gs.ExitCode == 0;
            }
        }
    }
}
