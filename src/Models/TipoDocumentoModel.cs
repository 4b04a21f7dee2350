using FrameworkWebApi.Models;

namespace FENSATOR.Models
{
    /// <summary>
    /// A kind of document, with the kind of person it applies to.
    /// </summary>
    public class TipoDocumentoModel : Model
    {
        /// <summary>
        /// Descrição do tipo de documento
        /// </summary>
        public string Descricao { get; set; }

        /// <summary>
        /// Held as a raw integer, not as the TipoPessoa enum.
        /// </summary>
        public int TipoPessoa { get; set; }
    }
}
