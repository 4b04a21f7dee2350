/*
 * Reads a finished PDF, stamps text on every page through a PdfStamper that writes to memory, and
 * returns the new bytes.
 */
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using ITextFunctionalLib.Kinds;

namespace ITextFunctionalLib.Utils
{
    /// <summary>Table creation and finishing touches on a written PDF.</summary>
    public static class Utils
    {
        public static PdfPTable NewTable(int columns) => new PdfPTable(columns);

        /// <summary>Stamps "Página n de N" at the bottom right of every page.</summary>
        public static byte[] AddPagination(this byte[] pdf)
        {
            var reader = new PdfReader(pdf);
            using (var memory = new MemoryStream())
            {
                var stamper = new PdfStamper(reader, memory);
                int total = reader.NumberOfPages;
                for (int i = 1; i <= total; i++)
                {
                    var page = reader.GetPageSize(i);
                    // Right-aligned 30 points from the right edge and 20 above the bottom; pages
                    // are numbered from 1.
                    ColumnText.ShowTextAligned(stamper.GetOverContent(i), Element.ALIGN_RIGHT,
                        new Phrase($"Página {i} de {total}", Fonts.Normal10), page.Right - 30, page.Bottom + 20, 0);
                }
                // Closing the stamper writes out the stamped PDF; memory is read only after this,
                // or the bytes would be incomplete.
                stamper.Close();
                reader.Close();
                return memory.ToArray();
            }
        }
    }
}
