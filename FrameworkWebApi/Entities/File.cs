namespace FrameworkWebApi.Entities
{
    /// <summary>
    /// A stored file: name without extension, extension, size in MB and the bytes.
    /// </summary>
    public class File : EntityNH
    {
        public virtual string Nome { get; set; }
        public virtual string Extensao { get; set; }
        public virtual decimal Tamanho { get; set; }
        public virtual byte[] Conteudo { get; set; }

        /// <summary>
        /// The file name with its extension.
        /// </summary>
        public virtual string NomeCompleto()
        {
            return string.IsNullOrEmpty(Extensao) ? Nome : Nome + "." + Extensao;
        }
    }
}
