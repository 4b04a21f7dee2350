using iTextSharp.text;
using ITextFunctionalLib.Kinds;

namespace ITextFunctionalLib.InputParams
{
    /// <summary>A text cell: its text, font, alignments and padding.</summary>
    public class Content
    {
        public string Text { get; set; }
        public Font Font { get; set; } = Fonts.Normal;
        /// <summary>The cell's alignment; when left (0), <see cref="Alignment"/> is used.</summary>
        public int HorizontalAlignment { get; set; }
        public int Alignment { get; set; }
        public Padding Padding { get; set; }
    }

    /// <summary>Cell padding in points; unset sides keep iText's default of 2.</summary>
    public class Padding
    {
        public float Left { get; set; } = 2;
        public float Top { get; set; } = 2;
        public float Right { get; set; } = 2;
        public float Botton { get; set; } = 2;
    }

    /// <summary>The style of grid header cells.</summary>
    public class CellColumns
    {
        public Font Font { get; set; } = Fonts.Bold09;
        public int HorizontalAlignment { get; set; } = Element.ALIGN_CENTER;
        public int VerticalAlignment { get; set; } = Element.ALIGN_MIDDLE;
        public BaseColor BackgroundColor { get; set; } = new BaseColor(0xEC, 0xEC, 0xEC);
    }
}
