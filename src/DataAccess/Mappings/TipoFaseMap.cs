/*
 * Maps TipoFase onto fensator.tipo_fase, storing Descricao in column descricao on top of the
 * EntityMap base.
 */
using FENSATOR.Entities;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings
{
    public class TipoFaseMap : EntityMap<TipoFase>
    {
        public TipoFaseMap()
        {
            Schema("fensator");
            Table("tipo_fase");
            Map(x => x.Descricao, "descricao");
        }
    }
}
