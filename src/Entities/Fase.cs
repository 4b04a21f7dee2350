/*
 * Entity for one dated phase of an Edital, with a TipoFase and the Roles attached to it; both
 * dates are serialized through IsoDateTimeConverterDdMmYyyy.
 */
using FrameworkWebApi.Entities;
using FrameworkWebApi.Utilities.NewtonsoftSerialization;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace FENSATOR.Entities
{
    public class Fase : Entity
    {
        public virtual string Descricao { get; set; }
        [JsonConverter(typeof(IsoDateTimeConverterDdMmYyyyy))]
        public virtual DateTime? DataInicio { get; set; }
        [JsonConverter(typeof(IsoDateTimeConverterDdMmYyyyy))]
        public virtual DateTime? DataFim { get; set; }

        public virtual TipoFase Tipo { get; set; }
        public virtual IList<Role> Roles { get; set; } = new List<Role>();

        public virtual bool FaseFinalizada
        {
            get
            {
                // True only from the day after DataFim, comparing dates without time; a null
                // DataFim makes .Value throw.
                return (this.DataFim.Value.Date < DateTime.Now.Date);
            }
        }
    }
}
