/*
 * Mirrors RecursoAvaliacaoFichaModel on the response side: a ficha id, an overall text and
 * per-criterion responses, with the list null until set.
 */
using FrameworkWebApi.Models;
using System.Collections.Generic;

namespace FENSATOR.Models.Inscricao
{
    public class RespostaRecursoAvaliacaoFichaModel : Model
    {
        public int IdFichaInscricao { get; set; }
        public string RespostaRecursoAvaliacao { get; set; }
        public IList<RespostaRecursoAvaliacaoCriterioModel> RespostaRecursoCriterios { get; set; }
    }
}
