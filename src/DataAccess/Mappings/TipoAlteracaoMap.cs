/*
 * Maps TipoAlteracao onto fensator.tipo_alteracao, with Descricao as its one explicitly mapped
 * column, descricao.
 */
using FENSATOR.Entities;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings
{
    public class TipoAlteracaoMap : EntityNHMap<TipoAlteracao>
    {
        public TipoAlteracaoMap()
        {
            Schema("fensator");
            Table("tipo_alteracao");
            Map(x => x.Descricao, "descricao");
        }
    }
}
