/*
 * Extension methods for iTextSharp tables, phrases and documents. Every method that takes a
 * Content ends in the private AddText, which builds a borderless cell from the Content's font,
 * alignment and padding and adds it through PushCell. All table methods except AddImageBorderLess
 * return the same table, so calls chain.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using ITextFunctionalLib.InputParams;
using ITextFunctionalLib.Kinds;

namespace ITextFunctionalLib.Helppers.Tables
{
    /// <summary>Chainable additions to a PdfPTable; each returns the table.</summary>
    public static class TableHelpper
    {
        public static PdfPTable AddText(this PdfPTable table, Content content) => AddText(table, content, content.Text);

        static PdfPTable AddText(PdfPTable table, Content content, string text)
        {
            // A null text prints as empty. HorizontalAlignment wins unless it is ALIGN_LEFT (0),
            // its default: HorizontalAlignment 0 with Alignment ALIGN_RIGHT (2) gives right, while
            // HorizontalAlignment ALIGN_CENTER (1) gives centre whatever Alignment holds, so left
            // comes only with both at 0.
            var cell = new PdfPCell(new Paragraph(text ?? "", content.Font))
            {
                Border = 0,
                HorizontalAlignment = content.HorizontalAlignment != Element.ALIGN_LEFT ? content.HorizontalAlignment : content.Alignment
            };
            // Once Padding is set, every side is overwritten, and sides the caller left unset get
            // that class's 2; without it the cell's padding stays as iText made it.
            if (content.Padding != null)
            {
                cell.PaddingLeft = content.Padding.Left;
                cell.PaddingTop = content.Padding.Top;
                cell.PaddingRight = content.Padding.Right;
                cell.PaddingBottom = content.Padding.Botton;
            }
            return table.PushCell(cell);
        }

        /// <summary>
        /// Here content.Text is the format string, so a null Text makes string.Format throw rather
        /// than print empty as AddText does.
        /// </summary>
        public static PdfPTable AddTextFormated(this PdfPTable table, Content content, params object[] args) =>
            AddText(table, content, string.Format(content.Text, args));

        public static PdfPTable AddTextWhen(this PdfPTable table, Content content, bool condition, string textTrue, string textFalse) =>
            AddText(table, content, condition ? textTrue : textFalse);

        /// <summary>Formats the chosen text with args; when Content.Text is set, it is the format and the chosen text its value.</summary>
        public static PdfPTable AddTextWhenFormated(this PdfPTable table, Content content, bool condition, string textTrue, string textFalse, params object[] args)
        {
            // Example: condition true, textTrue "{0} itens" and args 3 give "3 itens"; with Text
            // "Total: {0}" the cell reads "Total: 3 itens". Braces in the chosen text are always
            // read as format items.
            var text = string.Format(condition ? textTrue : textFalse, args);
            return AddText(table, content, content.Text != null ? string.Format(content.Text, text) : text);
        }

        /// <summary>
        /// A false condition adds no cell, and the table fills its rows left to right, so every
        /// cell added after it moves up one column.
        /// </summary>
        public static PdfPTable AddTextIfTrueFormated(this PdfPTable table, Content content, bool condition, params object[] args) =>
            condition ? table.AddTextFormated(content, args) : table;

        public static PdfPTable AddContents(this PdfPTable table, params Content[] contents)
        {
            foreach (var content in contents)
                table.AddText(content);
            return table;
        }

        /// <summary>Adds blank rows spanning the table, one text line high each.</summary>
        public static PdfPTable AddBlankLine(this PdfPTable table, int lines = 1)
        {
            // Each cell spans every column, so each is one row; zero or fewer lines adds nothing.
            for (int i = 0; i < lines; i++)
                table.PushCell(new PdfPCell(new Paragraph(" ", Fonts.Normal)) { Border = 0, Colspan = table.NumberOfColumns });
            return table;
        }

        public static PdfPTable AddCells(this PdfPTable table, params PdfPCell[] cells)
        {
            foreach (var cell in cells)
                table.AddCell(cell);
            return table;
        }

        /// <summary>
        /// One of the two cells is added either way, so the row's cell count doesn't depend on the
        /// condition.
        /// </summary>
        public static PdfPTable AddCellWhen(this PdfPTable table, bool condition, PdfPCell cellTrue, PdfPCell cellFalse) =>
            table.PushCell(condition ? cellTrue : cellFalse);

        public static PdfPTable PushCell(this PdfPTable table, PdfPCell cell)
        {
            table.AddCell(cell);
            return table;
        }

        /// <summary>Adds a header row, one cell per name, in the given style (grey, bold, centred when null).</summary>
        public static PdfPTable DefineGridHeaderColumns(this PdfPTable table, CellColumns style, params string[] headers)
        {
            // Header cells keep iText's default border, unlike the borderless text cells; there is
            // one cell per name, so as many names as NumberOfColumns fill exactly one row.
            style = style ?? new CellColumns();
            foreach (var header in headers)
                table.AddCell(new PdfPCell(new Paragraph(header, style.Font))
                {
                    HorizontalAlignment = style.HorizontalAlignment,
                    VerticalAlignment = style.VerticalAlignment,
                    BackgroundColor = style.BackgroundColor
                });
            return table;
        }

        public static void AddImageBorderLess(this PdfPTable table, Image image) =>
            table.AddCell(new PdfPCell(image) { Border = 0 });
    }
}

namespace ITextFunctionalLib.Helppers.Phrases
{
    public static class PhraseHelpper
    {
        public static Phrase AddChunk(this Phrase phrase, string text, Font font)
        {
            phrase.Add(new Chunk(text, font));
            return phrase;
        }
    }
}

namespace ITextFunctionalLib.Helppers.Documents
{
    public static class DocumentoHelpper
    {
        /// <summary>Adds <paramref name="count"/> blank paragraphs.</summary>
        public static void AddParagraphWithBlank(this Document doc, int count)
        {
            for (int i = 0; i < count; i++)
                doc.Add(new Paragraph(" "));
        }
    }
}
