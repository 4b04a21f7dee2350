/*
 * Model subtype whose only added member is a Descricao string.
 */
using FrameworkWebApi.Models;

namespace FENSATOR.Models.Inscricao
{
    public class TipoAtividadesEstrategiasDeAcaoModel : Model
    {
        public string Descricao { get; set; }
    }
}
