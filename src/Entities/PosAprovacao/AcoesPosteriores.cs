/*
 * A post-approval action with a type and optional start and end dates. Both dates are serialized
 * by Newtonsoft.Json through IsoDateTimeConverterDdMmYyyyy. Either date may be null.
 */
using Newtonsoft.Json;
using FrameworkWebApi.Utilities.NewtonsoftSerialization;
using System;
using FENSATOR.Entities.Inscricao;

namespace FENSATOR.Entities.PosAprovacao
{
    public class AcoesPosteriores : FrameworkWebApi.Entities.Entity
    {
        [JsonConverter(typeof(IsoDateTimeConverterDdMmYyyyy))]
        public virtual DateTime? DataInicio { get; set; }

        [JsonConverter(typeof(IsoDateTimeConverterDdMmYyyyy))]
        public virtual DateTime? DataFim { get; set; }

        public virtual TipoAcoesPosteriores Tipo { get; set; }
    }
}
