/*
 * Evaluation of one ficha: a Recurso and its response with users and timestamps, a Classificado
 * flag, the evaluator and date, and per-criterion scores that NotaFinal weights and sums.
 */
using FrameworkWebApi.Models;
using FrameworkWebApi.Utilities.NewtonsoftSerialization;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace FENSATOR.Models.Inscricao
{
    public class FichaInscricaoAvaliacaoModel : Model
    {
        public string Recurso { get; set; }
        public string UsuarioRecurso { get; set; }
        /// <summary>
        /// These timestamps use IsoDateTimeConverterDdMmYyyyyHhMm, while the per-criterion dates
        /// carry no converter.
        /// </summary>
        [JsonConverter(typeof(IsoDateTimeConverterDdMmYyyyyHhMm))]
        public DateTime? DataRecurso { get; set; }
        public string RespostaRecurso { get; set; }
        public string UsuarioRespostaRecurso { get; set; }
        [JsonConverter(typeof(IsoDateTimeConverterDdMmYyyyyHhMm))]
        public DateTime? DataRespostaRecurso { get; set; }
        public bool Classificado { get; set; }
        public string UsuarioAvaliacao { get; set; }
        [JsonConverter(typeof(IsoDateTimeConverterDdMmYyyyyHhMm))]
        public DateTime? DataAvaliacao { get; set; }

        public IList<FichaInscricaoAvaliacaoCriterioModel> CriteriosAvaliacao { get; set; } = new List<FichaInscricaoAvaliacaoCriterioModel>();

        public int? Conselheiro { get; set; }
        public int? Parecerista { get; set; }
        /// <summary>
        /// Recomputed on each read as the sum of Peso times Valor over criteria that have a
        /// Pontuacao; weights 2 and 3 with a score of 4 on the first and none on the second give 8,
        /// and an empty list gives 0. Each scored criterion needs a non-null Criterio.
        /// </summary>
        public decimal NotaFinal
        {
            get
            {
                decimal soma = 0;
                foreach(var criterio in CriteriosAvaliacao)
                {
                    if(criterio.Pontuacao != null)
                    {
                        soma += criterio.Criterio.Peso * criterio.Pontuacao.Valor;
                    }
                }
                return soma;
            }
        }
    }
}
