using FrameworkWebApi.Models;

namespace FENSATOR.Models
{
    /// <summary>
    /// A kind of phase, identified by its description.
    /// </summary>
    public class TipoFaseModel : Model
    {
        /// <summary>
        /// Descrição do tipo da fase
        /// </summary>
        public string Descricao { get; set; }
    }
}
