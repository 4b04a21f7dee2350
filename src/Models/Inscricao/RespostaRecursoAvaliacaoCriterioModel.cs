/*
 * Response text keyed by IdCriterio; unlike RecursoAvaliacaoCriterioModel, it derives from Model.
 */
using FrameworkWebApi.Models;

namespace FENSATOR.Models.Inscricao
{
    public class RespostaRecursoAvaliacaoCriterioModel : Model
    {
        public int IdCriterio { get; set; }
        public string RespostaRecurso { get; set; }
    }
}
