using FrameworkWebApi.Entities;


namespace FENSATOR.Entities.Inscricao
{
    /// <summary>
    /// Attachment of an application form; all storage fields come from File.
    /// </summary>
    public class FichaInscricaoAnexo : File
    {
        #region Propriedades
        #endregion
    }
}
