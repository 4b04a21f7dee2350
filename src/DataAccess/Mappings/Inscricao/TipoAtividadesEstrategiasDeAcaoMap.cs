/*
 * Maps TipoAtividadesEstrategiasDeAcao to a table holding only a Descricao.
 * AtividadesEstrategiasDeAcao references this type through the id_tipo_atividades_estrategias
 * column.
 */
using FENSATOR.Entities.Inscricao;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings.Inscricao
{
    public class TipoAtividadesEstrategiasDeAcaoMap:EntityMap<TipoAtividadesEstrategiasDeAcao>
    {
        public TipoAtividadesEstrategiasDeAcaoMap()
        {
            Schema("fensator");
            Table("tipo_atividades_estrategias_de_acao");

            Map(x => x.Descricao, "descricao");
        }
    }
}
