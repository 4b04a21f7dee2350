/*
 * Binds FichaTecnicaEquipeCartaAceite to ficha_tec_carta_aceite, adding no columns beyond what
 * FileMap provides.
 */
using FENSATOR.Entities.Inscricao;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings.Inscricao
{
    public class FichaTecnicaEquipeCartaAceiteMap : FileMap<FichaTecnicaEquipeCartaAceite>
    {
        public FichaTecnicaEquipeCartaAceiteMap()
        {
            Schema("fensator");
            Table("ficha_tec_carta_aceite");
        }
    }
}
