using iTextSharp.text;

namespace ITextFunctionalLib.Kinds
{
    /// <summary>The fonts of the reports (Helvetica, WinAnsi: covers Portuguese). Each read gives a new Font.</summary>
    public static class Fonts
    {
        public static Font Normal => Get(11, Font.NORMAL);
        public static Font Normal10 => Get(10, Font.NORMAL);
        public static Font Bold => Get(11, Font.BOLD);
        public static Font Bold09 => Get(9, Font.BOLD);
        public static Font Bold10 => Get(10, Font.BOLD);

        static Font Get(float size, int style) => FontFactory.GetFont(FontFactory.HELVETICA, size, style);
    }
}
