/*
 * Maps Role onto fensator.role; the only column set here is descricao, for Descricao.
 */
using FENSATOR.Entities;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings
{
    public class RoleMap : EntityMap<Role>
    {
        public RoleMap()
        {
            Schema("fensator");
            Table("role");
            Map(x => x.Descricao, "descricao");
        }
    }
}
