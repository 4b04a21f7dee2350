/*
 * Maps a Fase to fensator.fase: a description, start and end dates, and a phase type linked by
 * id_tipo_fase.
 */
using FENSATOR.Entities;
using FENSATOR.Entities.Inscricao;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings
{
    public class FaseMap : EntityMap<Fase>
    {
        public FaseMap()
        {
            Schema("fensator");   
            Table("fase");
            Map(x => x.Descricao, "descricao");
            Map(x => x.DataInicio, "data_inicio");
            Map(x => x.DataFim, "data_fim");
            References(x => x.Tipo, "id_tipo_fase").Cascade.None();

            // Roles link through the role_fase join table. With Cascade.None, changing Roles
            // writes only join rows and leaves role rows untouched.
            HasManyToMany(x => x.Roles).Schema("fensator").Table("role_fase")
                .ParentKeyColumn("id_fase")
                .ChildKeyColumn("id_role").Cascade.None();


        }
    }
}
