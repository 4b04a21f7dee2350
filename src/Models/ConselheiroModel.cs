using FENSATOR.Models.Inscricao;
using FrameworkWebApi.Entities;
using FrameworkWebApi.Models;
using FrameworkWebApi.Utilities.NewtonsoftSerialization;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace FENSATOR.Models
{
    /// <summary>
    /// A council member, with the applications assigned to them for evaluation and for answering
    /// appeals.
    /// </summary>
    public class ConselheiroModel : Model
    {
        /// <summary>
        /// Nome completo do parecerista.
        /// </summary>
        public string NomeCompleto { get; set; }

        /// <summary>
        /// Data de nascimento do parecerista.
        /// </summary>
        [JsonConverter(typeof(IsoDateTimeConverterDdMmYyyyy))]
        public DateTime DataNascimento { get; set; }

        /// <summary>
        /// Cpf do parecerista.
        /// O cpf deve ser válido
        /// </summary>
        public string Cpf { get; set; }

        /// <summary>
        /// Email do parecerista.
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// telefone do parecerista.
        /// </summary>
        public string Telefone { get; set; }

        /// <summary>
        /// Usuário do login no sistema.
        /// </summary>
        public string Usuario { get; set; }

        /// <summary>
        /// senha do login do sistema.
        /// </summary>
        public string Senha { get; set; }

        /// <summary>
        /// Status do parecerista.
        /// </summary>
        public Status Status { get; set; }

        /// <summary>
        /// Fichas de inscrição de avaliação que o parecerista está avaliando.
        /// </summary>
        public IList<FichaInscricaoModel> FichasInscricaoAvaliacao { get; set; }

        /// <summary>
        /// Fichas de inscrição que o parecerista está atendendo a recurso.
        /// </summary>
        public IList<FichaInscricaoModel> FichasInscricaoRespostaRecurso { get; set; }
    }
}
