namespace FenbeTec.Classes
{
    /// <summary>
    /// One PDF document to print, with the tray it goes to.
    /// </summary>
    public class PrintJob
    {
        public byte[] pdfData { get; set; }
        public string filename { get; set; }
        public string tray { get; set; }
        public bool grayscale { get; set; }
        public int maxNumberPages { get; set; }
    }
}
