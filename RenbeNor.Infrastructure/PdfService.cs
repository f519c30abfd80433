using PdfSharpCore.Pdf;
using PdfSharpCore.Drawing;
using System.IO;

namespace RenbeNor.Infrastructure.Services
{
    public class PdfService
    {
        /// <summary>
        /// Builds a one-page document with a single centered line and returns its bytes; each call
        /// yields a new, independent buffer.
        /// </summary>
        public byte[] CreatePdf()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // Create a new PDF document
                PdfDocument document = new PdfDocument();
                PdfPage page = document.AddPage();

                XGraphics gfx = XGraphics.FromPdfPage(page);
                XFont font = new XFont("Verdana", 20, XFontStyle.Bold);

                // Draw a string
                gfx.DrawString("Hello, World!", font, XBrushes.Black,
                               new XRect(0, 0, page.Width, page.Height),
                               XStringFormats.Center);

                // Save the document to the memory stream
                document.Save(ms);
                // ToArray copies the written bytes out, so the array stays usable after the using
                // block disposes the stream.
                return ms.ToArray(); // Return the PDF file as a byte array
            }
        }
    }
}
