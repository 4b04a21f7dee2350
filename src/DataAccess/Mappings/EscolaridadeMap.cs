/*
 * Maps Escolaridade to fensator.escolaridade with only a description column. Directors and
 * proponents link to these rows without cascade.
 */
using FENSATOR.Entities;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings
{
    public class EscolaridadeMap : EntityMap<Escolaridade>
    {
        public EscolaridadeMap()
        {
            Schema("fensator");
            Table("escolaridade");

            Map(x => x.Descricao, "descricao");
        }
    }
}
