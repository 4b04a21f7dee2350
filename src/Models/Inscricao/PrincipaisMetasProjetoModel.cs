/*
 * Data model for one project goal: activity, quantity, date range, place of realization and
 * estimated audience.
 */
using System;
using FrameworkWebApi.Utilities.NewtonsoftSerialization;
using Newtonsoft.Json;

namespace FENSATOR.Models.Inscricao
{
    public class PrincipaisMetasProjetoModel : FrameworkWebApi.Models.Model
    {
        public string AtividadeProduto { get; set; }
        /// <summary>
        /// Quantidade and EstimativaPublico are non-nullable ints, so a value that is never set
        /// reads as 0.
        /// </summary>
        public int Quantidade { get; set; }
        [JsonConverter(typeof(IsoDateTimeConverterDdMmYyyyy))]
        public DateTime? DataInicio { get; set; }
        [JsonConverter(typeof(IsoDateTimeConverterDdMmYyyyy))]
        public DateTime? DataFim { get; set; }
        public string MunicipioRealizacao { get; set; }
        public string UfRealizacao { get; set; }
        public string EspacoCulturalRealizacao { get; set; }
        public int EstimativaPublico { get; set; }
    }
}
