/*
 * An attachment type with no members beyond those inherited from File.
 */
using FrameworkWebApi.Entities;

namespace FENSATOR.Entities.Inscricao
{
    public class FichaTecnicaEquipeCartaAceite : File
    {
        #region Propriedades
        #endregion
    }
}
