using FrameworkWebApi.Models;

namespace FENSATOR.Models
{
    /// <summary>
    /// A criterion; its score is the value of the chosen level times Peso.
    /// </summary>
    public class CriterioAvaliacaoModel : Model
    {
        /// <summary>
        /// Nome informado pelo parecerista.
        /// </summary>
        public string Nome { get; set; }
        
        /// <summary>
        /// Descrição do criterio preenchida pelo o parecerista.
        /// </summary>
        public string Descricao { get; set; }

        /// <summary>
        /// Peso do criterio
        /// </summary>
        public decimal Peso { get; set; }
    }
}
