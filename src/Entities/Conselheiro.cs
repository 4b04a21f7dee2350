/*
 * Persisted person record with identity, contact and login data plus a Status, and two separate
 * lists of FichaInscricao, one for evaluation and one for appeal replies.
 */
using FENSATOR.Entities.Inscricao;
using FrameworkWebApi.Entities;
using System;
using System.Collections.Generic;

namespace FENSATOR.Entities
{
    public class Conselheiro : EntityNH
    {
        public virtual string NomeCompleto{ get; set; }
        public virtual DateTime DataNascimento { get; set; }
        public virtual string Cpf{ get; set; }
        public virtual string Email{ get; set; }
        public virtual string Telefone{ get; set; }
        public virtual string Usuario { get; set; }
        public virtual string Senha { get; set; }
        public virtual Status Status { get; set; }

        /// <summary>
        /// Both lists start empty rather than null, so callers can add to or count them without a
        /// null check.
        /// </summary>
        public virtual IList<FichaInscricao> FichasInscricaoAvaliacao { get; set; } = new List<FichaInscricao>();
        public virtual IList<FichaInscricao> FichasInscricaoRespostaRecurso { get; set; } = new List<FichaInscricao>();
    }
}
