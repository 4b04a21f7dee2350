/*
 * Persisted Proponente record with two groups of fields side by side: Cnpj with responsible-person
 * and director data, and personal identity, contact, professional and schooling data. It links to
 * Endereco, Atuacao, DeclaracaoProponente and a separate Dirigente; nothing in this class enforces
 * which group is filled.
 */
using FENSATOR.Entities.Enums;
using FrameworkWebApi.Entities;
using System;

namespace FENSATOR.Entities
{
    public class Proponente : EntityNH
    {
        /// <summary>
        /// Nullable, so null means no person type has been chosen yet.
        /// </summary>
        public virtual TipoPessoa? Tipo { get; set; }
        public virtual string Cnpj { get; set; }
        /// <summary>
        /// Nullable bool: null stays distinct from false, so an unanswered question is not read as
        /// no.
        /// </summary>
        public virtual bool? FinsLucrativos { get; set; }
        public virtual string NomeResponsavelEmpresa { get; set; }
        public virtual string RgResponsavelEmpresa { get; set; }
        public virtual string CpfResponsavelEmpresa { get; set; }
        public virtual string NomeDiretorEmpresa { get; set; }
        public virtual string Site { get; set; }
        /// <summary>
        /// Separate Dirigente entity carrying the same personal field set as the fields below.
        /// </summary>
        public virtual Dirigente Dirigente { get; set; }
        public virtual string Nome { get; set; }
        public virtual string Cpf { get; set; }
        public virtual string Rg { get; set; }
        public virtual DateTime? DataEmissao { get; set; }
        public virtual string OrgaoExpedidor { get; set; }
        public virtual string Profissao { get; set; }
        public virtual DateTime? DataNascimento { get; set; }
        public virtual string Sexo { get; set; }
        public virtual string Telefone { get; set; }
        public virtual string Celular { get; set; }
        public virtual string Fax { get; set; }
        public virtual string Email { get; set; }
        public virtual string AtuacaoFuncao { get; set; }
        public virtual string AtuacaoArea { get; set; }
        public virtual string CargoFuncao { get; set; }
        public virtual bool FuncionarioPublico { get; set; }
        public virtual bool ParticipaOutrosProjetos { get; set; }
        public virtual string OutrosProjetosParticipantes { get; set; }
        public virtual string ProjetosParticipantes { get; set; }
        public virtual bool PossuiProjetosAprovados { get; set; }
        public virtual Endereco Endereco { get; set; }
        public virtual Atuacao Atuacao { get; set; }
        public virtual DeclaracaoProponente Declaracao { get; set; }
        public virtual Escolaridade Escolaridade { get; set; }
        public virtual EscolaridadeSituacao EscolaridadeSituacao { get; set; }
        /// <summary>
        /// Usuario is the only login field here; there is no Senha as on Conselheiro or
        /// Funcionario.
        /// </summary>
        public virtual string Usuario { get; set; }
        public virtual string NomeSocial { get; set; }
        
    }
}
