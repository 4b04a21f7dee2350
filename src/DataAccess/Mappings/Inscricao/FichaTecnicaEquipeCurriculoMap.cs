/*
 * Binds FichaTecnicaEquipeCurriculo to ficha_tec_curriculo, adding no columns beyond what FileMap
 * provides.
 */
using FENSATOR.Entities.Inscricao;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings.Inscricao
{
    public class FichaTecnicaEquipeCurriculoMap : FileMap<FichaTecnicaEquipeCurriculo>
    {
        public FichaTecnicaEquipeCurriculoMap()
        {
            Schema("fensator");
            Table("ficha_tec_curriculo");
        }
    }
}
