/*
 * Model subtype with a Habilitado flag, false by default, and a Motivo text.
 */
using FrameworkWebApi.Models;

namespace FENSATOR.Models.Inscricao
{
    public class HabilitacaoModel : Model
    {
        public bool Habilitado { get; set; }

        public string Motivo { get; set; }
    }
}
