/*
 * Adds no members; it reuses FileModel's shape under its own type name.
 */
using FrameworkWebApi.Models;
using FENSATOR.Entities.Enums;

namespace FENSATOR.Models.Inscricao
{
    #region Models
    public class FichaTecnicaEquipeCartaAceiteModel : FileModel
    {

    }

    #endregion
}
