/*
 * Binds FichaTecnicaConvidadoCartaAceite to the ficha_tec_convidado_carta_aceite table; the
 * FileMap base supplies any mapped columns.
 */
using FENSATOR.Entities.Inscricao;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings.Inscricao
{
    public class FichaTecnicaConvidadoCartaAceiteMap : FileMap<FichaTecnicaConvidadoCartaAceite>
    {
        public FichaTecnicaConvidadoCartaAceiteMap()
        {
            Schema("fensator");
            Table("ficha_tec_convidado_carta_aceite");
        }
    }
}
