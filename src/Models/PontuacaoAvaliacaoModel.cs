using FrameworkWebApi.Models;

namespace FENSATOR.Models
{
    /// <summary>
    /// One score level an evaluator can choose for a criterion.
    /// </summary>
    public class PontuacaoAvaliacaoModel : Model
    {   
        /// <summary>
        /// Nome da pontuacao.
        /// </summary>
        public string Nome { get; set; }

        /// <summary>
        /// Valor da pontuação
        /// </summary>
        public decimal Valor { get; set; }
    }
}
