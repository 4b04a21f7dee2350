/*
 * Declares three empty FileModel subclasses across repeated blocks of one namespace; they differ
 * only by type name, which keeps each kind a separate type.
 */
using FrameworkWebApi.Models;
using FENSATOR.Entities.Enums;

namespace FENSATOR.Models.Inscricao
{
    #region Models

    public class FichaTecnicaEquipeCurriculoModel : FileModel
    {

    }

    #endregion

}

namespace FENSATOR.Models.Inscricao
{

    #region Models

    public class FichaTecnicaConvidadoCurriculoModel : FileModel
    {

    }

    #endregion
}
namespace FENSATOR.Models.Inscricao
{

    #region Models

    public class FichaTecnicaConvidadoCartaAceiteModel : FileModel
    {

    }

    #endregion
}
