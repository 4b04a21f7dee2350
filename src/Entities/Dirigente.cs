/*
 * Plain entity holding a Dirigente's personal, contact, professional and project-participation
 * data, with links to an Endereco, an Atuacao, an uploaded DeclaracaoDirigente, and the
 * Escolaridade and EscolaridadeSituacao lookups.
 */
using FrameworkWebApi.Entities;
using System;

namespace FENSATOR.Entities
{
    public class Dirigente : Entity
    {
        public virtual string Nome{ get; set; }
        public virtual string Cpf{ get; set; }
        public virtual string Rg{ get; set; }
        /// <summary>
        /// DataEmissao and DataNascimento are nullable, so a record can be saved before these dates
        /// are filled; the bool flags below instead default to false.
        /// </summary>
        public virtual DateTime? DataEmissao{ get; set; }
        public virtual string OrgaoExpedidor{ get; set; }
        public virtual string Profissao{ get; set; }
        public virtual DateTime? DataNascimento{ get; set; }
        public virtual string Sexo{ get; set; }
        public virtual string Telefone{ get; set; }
        public virtual string Celular { get; set; }
        public virtual string Fax{ get; set; }
        public virtual string Email{ get; set; }
        public virtual string AtuacaoFuncao{ get; set; }
        public virtual string AtuacaoArea{ get; set; }
        public virtual string CargoFuncao{ get; set; }
        public virtual bool FuncionarioPublico{ get; set; }
        public virtual bool ParticipaOutrosProjetos{ get; set; }
        /// <summary>
        /// Free text alongside ParticipaOutrosProjetos; nothing here ties its content to that flag.
        /// </summary>
        public virtual string OutrosProjetosParticipantes{ get; set; }
        public virtual string ProjetosParticipantes{ get; set; }
        public virtual bool PossuiProjetosAprovados{ get; set; }
        public virtual Endereco Endereco { get; set; }
        public virtual Atuacao Atuacao { get; set; }
        public virtual DeclaracaoDirigente Declaracao { get; set; }
        public virtual Escolaridade Escolaridade { get; set; }
        public virtual EscolaridadeSituacao EscolaridadeSituacao { get; set; }
        public virtual string NomeSocial { get; set; }
    }
}
