/*
 * Adds no members; DeclaracaoProponenteModel carries only what FileModel defines.
 */
using FrameworkWebApi.Models;

namespace FENSATOR.Models
{
    #region Models

    public class DeclaracaoProponenteModel : FileModel
    {

    }

    #endregion

}
