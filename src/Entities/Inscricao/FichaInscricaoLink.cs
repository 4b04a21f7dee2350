/*
 * A link attached to a form, pairing a description with a URL held as plain text.
 */
using FrameworkWebApi.Entities;


namespace FENSATOR.Entities.Inscricao
{
    public  class FichaInscricaoLink : Entity
    {
        #region Propriedades

        public virtual string Descricao { get; set; }
        public virtual string Url { get; set; }

        #endregion
    }
}
