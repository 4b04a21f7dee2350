using System.Globalization;
using FrameworkWebApi.Entities;

namespace FrameworkWebApi.Utilities
{
    public static class FileExtensions
    {
        /// <summary>
        /// The file name with its extension and its size in MB, for display; empty when there is no file.
        /// </summary>
        public static string NomeCompletoComTamanho(this File file)
        {
            return file == null ? string.Empty : string.Format(CultureInfo.GetCultureInfo("pt-BR"), "{0} ({1:0.##} MB)", file.NomeCompleto(), file.Tamanho);
        }
    }
}
