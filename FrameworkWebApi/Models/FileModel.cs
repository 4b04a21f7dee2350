namespace FrameworkWebApi.Models
{
    /// <summary>
    /// A file in a request or response body: name, extension, size in MB and the bytes (base64 in JSON).
    /// </summary>
    public class FileModel : Model
    {
        public string Nome { get; set; }
        public string Extensao { get; set; }
        public decimal Tamanho { get; set; }
        public byte[] Conteudo { get; set; }
    }
}
