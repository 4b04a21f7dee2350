/*
 * A selectable nature entry with a description, a Formacao flag and a Reference, deriving from
 * EntityNH.
 */
using FrameworkWebApi.Entities;

namespace FENSATOR.Entities.Inscricao
{
    public class Natureza : EntityNH
    {
        #region Propriedades

        public virtual string Descricao { get; set; }
        public virtual bool Formacao { get; set; }
        public virtual Reference Referencia { get; set; }

        #endregion
    }
}
