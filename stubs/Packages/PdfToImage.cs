// Stands in for the PdfToImage package (a Ghostscript wrapper), which no registry serves. The desk
// program only creates a PDFConvert and calls none of its members.
namespace PdfToImage
{
    /// <summary>
    /// Converts PDF pages to images; no member is called.
    /// </summary>
    public class PDFConvert
    {
    }
}
