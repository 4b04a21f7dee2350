/*
 * Describes a person as exchanged through the API, grouped into personal data, contact data,
 * professional activity, related records and one field kept for proponents only. Related records
 * are nested models (address, activity, schooling and its status), not identifiers, so a person
 * carries them inline. Both dates are nullable, so a person can be sent without an issue date or a
 * birth date.
 */
using System;

namespace FENSATOR.Models
{
    using FENSATOR.Entities;
    using FENSATOR.Models.Inscricao;
    using FrameworkWebApi.Models;
    using FrameworkWebApi.Utilities.NewtonsoftSerialization;
    using Newtonsoft.Json;

    public class PessoaModel : Model
    {
        #region "Dados pessoais"

        public string Nome { get; set; }

        public string Cpf { get; set; }

        public string Rg { get; set; }

        /// <summary>
        /// Both dates go through IsoDateTimeConverterDdMmYyyyy instead of the serializer's default
        /// date handling; a missing value stays null.
        /// </summary>
        [JsonConverter(typeof(IsoDateTimeConverterDdMmYyyyy))]
        public DateTime? DataEmissao { get; set; }

        public string OrgaoExpedidor { get; set; }

        public string Profissao { get; set; }

        [JsonConverter(typeof(IsoDateTimeConverterDdMmYyyyy))]
        public DateTime? DataNascimento { get; set; }

        public string Sexo { get; set; }

        #endregion

        #region "Dados para contato"

        public string Telefone { get; set; }

        public string Celular { get; set; }

        public string Fax { get; set; }

        public string Email { get; set; }

        #endregion

        #region "Dados de atuação"
        public string AtuacaoFuncao { get; set; }

        public string AtuacaoArea { get; set; }

        public string CargoFuncao { get; set; }
        
        public bool FuncionarioPublico { get; set; }

        /// <summary>
        /// Whether this person takes part in other projects; it pairs with the free-text
        /// OutrosProjetosParticipantes, which the flag neither clears nor checks.
        /// </summary>
        public bool ParticipaOutrosProjetos { get; set; }

        public string OutrosProjetosParticipantes { get; set; }
        
        public string ProjetosParticipantes { get; set; }

        public bool PossuiProjetosAprovados { get; set; }

        #endregion

        #region "Dados de relacionamento"

        public EnderecoModel Endereco { get; set; }

        public AtuacaoModel Atuacao { get; set; }

        public EscolaridadeModel Escolaridade { get; set; }

        public EscolaridadeSituacaoModel EscolaridadeSituacao { get; set; }

        #endregion

        #region "campos exclusivos de proponente"

        public string NomeSocial { get; set; }

        #endregion
    }
}
