/*
 * Targets one ficha by IdFichaInscricao with an overall Recurso text plus per-criterion entries;
 * RecursoCriterios is null until assigned.
 */
using FrameworkWebApi.Models;
using System.Collections.Generic;

namespace FENSATOR.Models.Inscricao
{
    public class RecursoAvaliacaoFichaModel : Model
    {
        public int IdFichaInscricao { get; set; }
        public string RecursoAvaliacao { get; set; }
        public IList<RecursoAvaliacaoCriterioModel> RecursoCriterios { get; set; }
    }
}
