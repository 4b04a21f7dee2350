/*
 * Model subtype pairing a TipoAtividadesEstrategiasDeAcaoModel with a DescricaoAtividade text and
 * an optional date range.
 */
using FrameworkWebApi.Models;
using FrameworkWebApi.Utilities.NewtonsoftSerialization;
using Newtonsoft.Json;
using System;


namespace FENSATOR.Models.Inscricao
{
    public class AtividadesEstrategiasDeAcaoModel : Model
    {
        public TipoAtividadesEstrategiasDeAcaoModel Tipo { get; set; }
        public string DescricaoAtividade { get; set; }
        /// <summary>
        /// Both dates are nullable and go through IsoDateTimeConverterDdMmYyyyy in JSON, so either
        /// end may be absent.
        /// </summary>
        [JsonConverter(typeof(IsoDateTimeConverterDdMmYyyyy))]
        public DateTime? DataInicio { get; set; }
        [JsonConverter(typeof(IsoDateTimeConverterDdMmYyyyy))]
        public DateTime? DataFim { get; set; }
    }
}
