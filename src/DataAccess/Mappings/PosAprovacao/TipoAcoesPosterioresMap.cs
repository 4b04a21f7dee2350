/*
 * Maps TipoAcoesPosteriores to the tipo_acoes_posteriores table, holding only a Descricao column.
 */
using FENSATOR.Entities.PosAprovacao;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings.PosAprovacao
{
    public class TipoAcoesPosterioresMap:EntityMap<TipoAcoesPosteriores>
    {
        public TipoAcoesPosterioresMap()
        {
            Schema("fensator");
            Table("tipo_acoes_posteriores");

            Map(x => x.Descricao, "descricao");
        }
    }
}
