/*
 * Maps AtividadesEstrategiasDeAcao to the atividades_estrategicas_acao table: three value columns
 * plus a foreign key to its type.
 */
using FENSATOR.Entities.Inscricao;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings.Inscricao
{
    public class AtividadesEstrategiasDeAcaoMap : EntityMap<AtividadesEstrategiasDeAcao>
    {
        public AtividadesEstrategiasDeAcaoMap()
        {
            Schema("fensator");
            Table("atividades_estrategicas_acao");

            Map(x => x.DescricaoAtividade, "descricao_atividade");
            Map(x => x.DataInicio, "data_inicio");
            Map(x => x.DataFim, "data_fim");

            // With Cascade.None, the referenced type row is never saved or deleted along with the
            // activity.
            References(x => x.Tipo, "id_tipo_atividades_estrategias").Cascade.None();
        }
    }
}
