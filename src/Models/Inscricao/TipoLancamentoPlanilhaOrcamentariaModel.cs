/*
 * Model subtype whose only added member is a Descricao string.
 */
using FrameworkWebApi.Models;

namespace FENSATOR.Models.Inscricao
{
    public class TipoLancamentoPlanilhaOrcamentariaModel : Model
    {
        public string Descricao { get; set; }
    }
}
