/*
 * Binds FichaInscricaoAnexo to the anexo_ficha_inscricao table, relying on FileMap for its columns
 * since none are declared here.
 */
using FENSATOR.Entities.Inscricao;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings.Inscricao
{
    public class FichaInscricaoAnexoMap : FileMap<FichaInscricaoAnexo>
    {
        public FichaInscricaoAnexoMap()
        {
            Schema("fensator");
            Table("anexo_ficha_inscricao");
        }
    }
}
