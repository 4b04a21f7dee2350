/*
 * Holds a ficha's habilitação state: the Habilitado flag with MotivoInabilitacao, a Recurso and
 * its response, three timestamps serialized with IsoDateTimeConverterDdMmYyyyyHhMm, and separate
 * results and users per step.
 */
using FrameworkWebApi.Models;
using FrameworkWebApi.Utilities.NewtonsoftSerialization;
using Newtonsoft.Json;
using System;

namespace FENSATOR.Models.Inscricao
{
    public class FichaInscricaoHabilitacaoModel : Model
    {
        public bool Habilitado { get; set; }
        public string MotivoInabilitacao { get; set; }
        public string Recurso { get; set; }
        public string RespostaRecurso { get; set; }
        [JsonConverter(typeof(IsoDateTimeConverterDdMmYyyyyHhMm))]
        public DateTime? DataHabilitacao { get; set; }
        [JsonConverter(typeof(IsoDateTimeConverterDdMmYyyyyHhMm))]
        public DateTime? DataRecurso { get; set; }
        [JsonConverter(typeof(IsoDateTimeConverterDdMmYyyyyHhMm))]
        public DateTime? DataRespostaRecurso { get; set; }
        /// <summary>
        /// HabilitadoHabilitacao and HabilitadoRecurso are nullable, so each can stay unset, while
        /// Habilitado always holds a value and defaults to false.
        /// </summary>
        public bool? HabilitadoHabilitacao { get; set; }
        public bool? HabilitadoRecurso { get; set; }
        public string UsuarioHabilitadoHabilitacao { get; set; }
        public string UsuarioRespostaRecurso { get; set; }
    }
}
