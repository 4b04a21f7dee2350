/*
 * Maps the Atuacao entity onto fensator.atuacao, with Descricao stored in column descricao.
 */
using FENSATOR.Entities;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings
{
    public class AtuacaoMap : EntityMap<Atuacao>
    {
        public AtuacaoMap()
        {
            Schema("fensator");
            Table("atuacao");
            Map(x => x.Descricao, "descricao");
        }
    }
}
