using FrameworkWebApi.Models;

namespace FENSATOR.Models
{
    /// <summary>
    /// A configuration parameter with its value and flags.
    /// </summary>
    public class ReferenciaConfiguracoesModel : Model
    {
        /// <summary>
        /// Referencia do registro.
        /// </summary>
        public ReferenceModel Referencia { get; set; }

        /// <summary>
        /// Parametro da configuração.
        /// </summary>
        public string Parametro { get; set; }

        /// <summary>
        /// Valor do parametro.
        /// </summary>
        public string Valor { get; set; }

        /// <summary>
        /// Se o parametro da configuração está habilitada ou não.
        /// </summary>
        public bool Habilitado { get; set; }

        /// <summary>
        /// Se o parametro da configuração é do Segmento ou não.
        /// </summary>
        public bool ParametroSegmento { get; set; }

        /// <summary>
        /// Se o parametro da configuração é da natureza da subvenção ou não.
        /// </summary>
        public bool ParametroNatureza { get; set; }
    }
}
