/*
 * Two request shapes: one carries a Recurso text, the other a Resposta text with a Habilitado
 * flag.
 */
using FrameworkWebApi.Models;

namespace FENSATOR.Models.Inscricao
{
    public class HabilitacaoRespostaRecursoModel : Model
    {
        public bool Habilitado { get; set; }
        public string Resposta { get; set; }
    }

    public class HabilitacaoRecursoModel : Model
    {
        public string Recurso { get; set; }
    }
}
