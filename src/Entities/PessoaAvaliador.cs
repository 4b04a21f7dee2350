/*
 * Abstract base for evaluator people with identity, contact, login and Status fields plus two
 * FichaInscricao lists; Parecerista derives from it. Conselheiro declares the same fields and
 * lists without deriving from it, except that its birth date is not nullable as DataDeNascimento
 * is here.
 */
using FENSATOR.Entities.Inscricao;
using FrameworkWebApi.Entities;
using System;
using System.Collections.Generic;

namespace FENSATOR.Entities
{
    public abstract class PessoaAvaliador : EntityNH
    {
        public virtual string Cpf { get; set; }
        public virtual DateTime? DataDeNascimento { get; set; }
        public virtual string Email { get; set; }
        public virtual string NomeCompleto { get; set; }
        public virtual string Telefone { get; set; }
        public virtual string Usuario { get; set; }
        public virtual string Senha { get; set; }
        public virtual Status Status { get; set; }
        

        public virtual IList<FichaInscricao> FichasInscricaoAvaliacao { get; set; } = new List<FichaInscricao>();
        public virtual IList<FichaInscricao> FichasInscricaoRespostaRecurso { get; set; } = new List<FichaInscricao>();
    }
}
