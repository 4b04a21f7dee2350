/*
 * Holds the qualification outcome of a form: the decision and its reason, an appeal and its
 * response, with their dates and deciding users.
 */
using FrameworkWebApi.Entities;
using System;

namespace FENSATOR.Entities.Inscricao
{
    public class Habilitacao : Entity
    {
        #region Propriedades
        public virtual bool Habilitado { get; set; }
        public virtual string MotivoInabilitacao { get; set; }

        public virtual string Recurso { get; set; }
        public virtual string RespostaRecurso { get; set; }

        public virtual DateTime? DataHabilitacao { get; set; }
        public virtual DateTime? DataRecurso { get; set; }
        public virtual DateTime? DataRespostaRecurso { get; set; }

        /// <summary>
        /// Unlike the non-nullable Habilitado, these flags can hold no value, which keeps an
        /// undecided stage apart from false.
        /// </summary>
        public virtual bool? HabilitadoHabilitacao { get; set; }
        public virtual bool? HabilitadoRecurso { get; set; }

        public virtual string UsuarioHabilitadoHabilitacao { get; set; }

        public virtual string UsuarioRespostaRecurso { get; set; }

        #endregion
    }
}
