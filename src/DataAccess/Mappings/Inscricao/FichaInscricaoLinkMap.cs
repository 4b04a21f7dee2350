/*
 * Maps FichaInscricaoLink to the link_ficha_inscricao table, keeping a Descricao and a Url for
 * each link row.
 */
using FENSATOR.Entities.Inscricao;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings.Inscricao
{
    public class FichaInscricaoLinkMap : EntityMap<FichaInscricaoLink>
    {
        public FichaInscricaoLinkMap()
        {
            Schema("fensator");
            Table("link_ficha_inscricao");
            Map(x => x.Descricao, "descricao");
            Map(x => x.Url, "url");
        }
    }
}
