/*
 * Maps AcoesPosteriores onto fensator.acoes_posteriores, with its start and end dates in columns
 * data_inicio and data_fim.
 */
using FENSATOR.Entities.Inscricao;
using FENSATOR.Entities.PosAprovacao;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings
{
    public class AcoesPosterioresMap : EntityMap<AcoesPosteriores>
    {
        public AcoesPosterioresMap()
        {
            Schema("fensator");
            Table("acoes_posteriores");

            Map(x => x.DataInicio, "data_inicio");
            Map(x => x.DataFim, "data_fim");

            
            // Tipo is a many-to-one loaded through the foreign key held in this table's
            // id_acoes_posteriores column.
            References(x => x.Tipo, "id_acoes_posteriores");
        }
    }
}
