/*
 * Binds FichaTecnicaConvidadoCurriculo to the ficha_tec_convidado_curriculo table, declaring no
 * columns here, so the FileMap mapping is used as is.
 */
using FENSATOR.Entities;
using FENSATOR.Entities.Inscricao;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings.Inscricao
{
    public class FichaTecnicaConvidadoCurriculoMap : FileMap<FichaTecnicaConvidadoCurriculo>
    {
        public FichaTecnicaConvidadoCurriculoMap()
        {
            Schema("fensator");
            Table("ficha_tec_convidado_curriculo");
        }
    }
}
