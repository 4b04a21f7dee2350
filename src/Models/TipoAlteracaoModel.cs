using FrameworkWebApi.Models;

namespace FENSATOR.Models
{
    /// <summary>
    /// A kind of change, identified by its description.
    /// </summary>
    public class TipoAlteracaoModel : Model
    {
        /// <summary>
        /// Descrição do tipo de alteração.
        /// </summary>
        public string Descricao { get; set; }
    }
}
