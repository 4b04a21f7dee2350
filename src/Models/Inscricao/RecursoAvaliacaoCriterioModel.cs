/*
 * Pairs a criterion's IdCriterio with a Recurso text; not a Model subtype.
 */
using FrameworkWebApi.Models;

namespace FENSATOR.Models.Inscricao
{
    public class RecursoAvaliacaoCriterioModel
    {
        public int IdCriterio { get; set; }
        public string Recurso { get; set; }
    }
}
